using System;
using System.Runtime.Serialization;

namespace Solribex.CodeParser
{
    /// <summary>
    /// Level, Line and Column are uint, so values start at zero or above; serialization must write
    /// and read the same three keys.
    /// </summary>
    [Serializable]
    public class GeneratorException : Exception
    {
        public uint Level { get; private set; }
        public uint Line { get; private set; }
        public uint Column { get; private set; }

        public GeneratorException(uint level, string message, uint line, uint column) : base(message)
        {
            Level = level;
            Line = line;
            Column = column;
        }

        public GeneratorException(uint level, string message, uint line, uint column, Exception inner) : base(message, inner)
        {
            Level = level;
            Line = line;
            Column = column;
        }
        /// <summary>
        /// Reads the keys written by GetObjectData; renaming one on either side breaks
        /// deserialization of stored or remoted instances.
        /// </summary>
        protected GeneratorException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) 
        {
            Level = info.GetUInt32("Level");
            Line = info.GetUInt32("Line");
            Column = info.GetUInt32("Column");

        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call must come first so the message and inner exception are kept with the
            // extra fields.
            base.GetObjectData(info, context);
            info.AddValue("Level", Level);
            info.AddValue("Line", Line);
            info.AddValue("Column", Column);
        }
    }
    
}
