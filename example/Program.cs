/*
 * Builds one Configuration and writes each of its settings to the console through Show. With no
 * argument it uses the parameterless constructor; otherwise it reads every line of the file named
 * by the first argument. Array settings are joined with single spaces, while MODEL and padroes are
 * printed only as element counts.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelsaTro.Example
{
    /// <summary>
    /// Reads the settings file named by the first argument (or takes the defaults when there is
    /// none) and prints every setting that Configuration holds, one line each.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Any arguments after the first are ignored, and a missing or unreadable file makes
            // File.ReadAllLines throw before a Configuration exists.
            Configuration c = args.Length == 0
                ? new Configuration()
                : new Configuration(new List<string>(File.ReadAllLines(args[0])));
            Show("APPLYMODEL", c.APPLYMODEL);
            Show("APPLYFILTER", c.APPLYFILTER);
            Show("REMOVEDUPLICATES", c.REMOVEDUPLICATES);
            Show("CALCULATEHELIX", c.CALCULATEHELIX);
            Show("HYDROTABLE", c.HYDROTABLE);
            Show("PREFIXID", c.PREFIXID);
            Show("SAVEFILE", c.SAVEFILE);
            Show("MODELANGLE", c.MODELANGLE);
            Show("MODELTYPE", c.MODELTYPE);
            Show("HYDROMOMENTANGLE", c.HYDROMOMENTANGLE);
            // Arrays are joined first because concatenating an array directly would print its type
            // name rather than its elements.
            Show("MISSMATCH", string.Join(" ", c.MISSMATCH));
            Show("PEPLENTH", string.Join(" ", c.PEPLENTH));
            Show("NETCHARGE", string.Join(" ", c.NETCHARGE));
            Show("MASS", string.Join(" ", c.MASS));
            Show("HYDROMOMENT", string.Join(" ", c.HYDROMOMENT));
            Show("HYDROPHOBICITY", string.Join(" ", c.HYDROPHOBICITY));
            Show("DF", string.Join(" ", c.DF));
            Show("IP", string.Join(" ", c.IP));
            Show("AGGREGATION", string.Join(" ", c.AGGREGATION));
            Show("SCORE", string.Join(" ", c.SCORE));
            Show("HELIX", string.Join(" ", c.HELIX));
            Show("FILTERSTOAPLLY", string.Join(" ", c.FILTERSTOAPLLY));
            Show("MODEL lines", c.MODEL.Count);
            Show("model blocks", c.padroes.Count);
        }

        private static void Show(string name, object value)
        {
            // String concatenation calls ToString on the value, so doubles follow the current
            // culture's number format.
            Console.WriteLine(name + ": " + value);
        }
    }
}
