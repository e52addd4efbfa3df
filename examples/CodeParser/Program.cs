/*
 * Reads the whole file and passes its text to ModelParser.ParseTypes, then prints each type line
 * followed by indented attribute and member lines, with member attributes indented further. The
 * exit code is 0 on success and 2 on a wrong argument count. It is 1 when a GeneratorException or
 * ArgumentException is caught; the first is printed in compiler style with line and column.
 */
using System;
using System.IO;
using System.Linq;
using Solribex.CodeParser;

namespace Examples.CodeParser
{
    /// <summary>
    /// Parses the C# model file named on the command line and prints each type found with its
    /// namespace, base types, attributes and members.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: CodeParser.exe <model.cs>");
                return 2;
            }

            try
            {
                foreach (var type in ModelParser.ParseTypes(File.ReadAllText(args[0])))
                {
                    Console.WriteLine("{0}.{1}{2}", type.Namespace, type.Name,
                        type.BaseTypes.Any() ? " : " + string.Join(", ", type.BaseTypes.Select(b => b.Name)) : "");
                    foreach (var attribute in type.Attributes)
                        Console.WriteLine("  [{0}]", Describe(attribute));
                    foreach (var member in type.Members)
                    {
                        // Any member that is not a PropertyInfo is labelled field; read-write
                        // properties get "(get/set)".
                        string kind = member is PropertyInfo ? ((PropertyInfo)member).IsReadWrite ? "property (get/set)" : "property" : "field";
                        // A missing return type prints as "?", and "nullable" is added only when a
                        // return type is known.
                        Console.WriteLine("  {0} {1} : {2} ({3}){4}", kind, member.Name,
                            member.ReturnType == null ? "?" : member.ReturnType.ToString(), member.Modifiers,
                            member.ReturnType != null && member.ReturnIsNullable ? " nullable" : "");
                        foreach (var attribute in member.Attributes)
                            Console.WriteLine("    [{0}]", Describe(attribute));
                    }
                }
                return 0;
            }
            catch (GeneratorException ex)
            {
                // For example, "model.cs(12,5): error: message".
                Console.Error.WriteLine("{0}({1},{2}): error: {3}", args[0], ex.Line, ex.Column, ex.Message);
                return 1;
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine("{0}: {1}", args[0], ex.Message);
                return 1;
            }
        }

        private static string Describe(AttributeInfo attribute)
        {
            if (attribute.Parameters == null)
                return attribute.Name;
            // For example, a name MaxLength with the single pair (length, 50) gives
            // "MaxLength(length=50)"; a null value prints as "null".
            return attribute.Name + "(" + string.Join(", ", attribute.Parameters.Select(p => p.Item1 + "=" + (p.Item2 ?? "null"))) + ")";
        }
    }
}
