/*
 * Evaluates the project file named first, then prints its directory and the value of each
 * comma-separated property name. For each item of the given item type, it prints the evaluated
 * include and those of the listed metadata names the item has.
 */
using System;
using System.IO.Abstractions;
using Microsoft.Build.Evaluation;

namespace BuildEvaluation
{
    class Program
    {
        static void Main(string[] args)
        {
            // With fewer than four arguments, only the usage line is printed.
            if (args.Length < 4)
            {
                Console.WriteLine("usage: BuildEvaluation <project file> <property,...> <item type> <metadata,...>");
                return;
            }
            var project = new Project(new FileSystem(), args[0]);
            Console.WriteLine("Directory: " + project.DirectoryPath);
            foreach (var property in args[1].Split(','))
            {
                Console.WriteLine(property + " = " + project.GetPropertyValue(property));
            }
            foreach (var item in project.GetItems(args[2]))
            {
                Console.WriteLine(args[2] + ": " + item.EvaluatedInclude);
                foreach (var metadata in args[3].Split(','))
                {
                    // Metadata the item lacks are skipped rather than printed empty.
                    if (item.HasMetadata(metadata))
                    {
                        Console.WriteLine("    " + metadata + " = " + item.GetMetadataValue(metadata));
                    }
                }
            }
        }
    }
}
