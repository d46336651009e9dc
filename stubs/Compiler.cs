// Stand-in for the compiler library that KeForeNet.cs imports (outside code): only the members
// that this DLL calls. It compiles nothing: it reads each source to its end and reports an
// InfoMessage with the module's line count, a WarningMessage for an empty module and an
// ErrorMessage for each reference that the loader cannot load.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Prognoz.Fore.Message;

namespace Prognoz.Fore
{
    public interface ICodeSource
    {
        string Name { get; }
        TextReader Reader { get; }
    }

    public interface IAssemblyLoader
    {
        /// <summary>
        /// Null when the reference does not load.
        /// </summary>
        Assembly Load(object Reference);
    }

    public class CompilationInfo
    {
        public IList<ICodeSource> Sources = new List<ICodeSource>();
    }

    public static class Compiler
    {
        /// <summary>
        /// True when no error was reported.
        /// </summary>
        public static bool Compile(CompilationInfo Info, IMessageVisitor Visitor, IAssemblyLoader Loader, IList<object> References)
        {
            bool ok = true;
            foreach (ICodeSource source in Info.Sources)
            {
                int lines = 0;
                TextReader reader = source.Reader;
                while (reader != null && reader.ReadLine() != null)
                {
                    lines++;
                }
                if (lines == 0)
                {
                    Visitor.Visit(new WarningMessage(source.Name, "The module is empty.", 0, 0));
                }
                Visitor.Visit(new InfoMessage(source.Name, "Lines: " + lines, lines, 0));
            }
            foreach (object reference in References)
            {
                if (Loader.Load(reference) == null)
                {
                    Visitor.Visit(new ErrorMessage(null, "The reference does not load: " + reference, 0, 0));
                    ok = false;
                }
            }
            return ok;
        }
    }
}

namespace Prognoz.Fore.Message
{
    public interface IMessageVisitor
    {
        void Visit(WarningMessage message);
        void Visit(ErrorMessage message);
        void Visit(InfoMessage message);
    }

    public abstract class AbstractMessage
    {
        protected AbstractMessage(string Module, string Text, int Line, int Column)
        {
            this.Module = Module;
            this.Text = Text;
            this.Line = Line;
            this.Column = Column;
        }

        public readonly string Module;
        public readonly string Text;
        public readonly int Line;
        public readonly int Column;
    }

    public class WarningMessage : AbstractMessage
    {
        public WarningMessage(string Module, string Text, int Line, int Column) : base(Module, Text, Line, Column) { }
    }

    public class ErrorMessage : AbstractMessage
    {
        public ErrorMessage(string Module, string Text, int Line, int Column) : base(Module, Text, Line, Column) { }
    }

    public class InfoMessage : AbstractMessage
    {
        public InfoMessage(string Module, string Text, int Line, int Column) : base(Module, Text, Line, Column) { }
    }
}

namespace Prognoz.Fore.Util
{
}

namespace Prognoz.Fore.Lexer
{
}
