/*
 * Runs the Common helpers in turn from command-line arguments. It loads settings from args[0] into
 * the shared Common.settings and checks the URL in args[1], fetching it with the query in args[2]
 * only if that check passes. It then prints the machine UUID and a TMX built from two line files
 * and two language codes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ElriZa
{
    internal class Program
    {
        /// <summary>
        /// ElriZa.Example &lt;settings file&gt; &lt;url&gt; &lt;query&gt; &lt;source.txt&gt; &lt;target.txt&gt; &lt;source lang&gt; &lt;target lang&gt;
        /// </summary>
        private static void Main(string[] args)
        {
            Common.settings = Common.LoadSetting(args[0]);
            Console.WriteLine("Phone: " + Common.settings.Phone);
            bool visit = Common.checkUrlVisit(args[1]);
            Console.WriteLine("checkUrlVisit: " + visit);
            if (visit)
            {
                Console.WriteLine(Common.Http_Get(args[1], args[2]));
            }
            Console.WriteLine("UUID: " + Common.GetUUID());
            // Line i of the source file is paired with line i of the target file.
            List<string> sourcelist = new List<string>(File.ReadAllLines(args[3]));
            List<string> targetlist = new List<string>(File.ReadAllLines(args[4]));
            Console.WriteLine(Common.createTMX(sourcelist, targetlist, args[5], args[6]));
        }
    }
}
