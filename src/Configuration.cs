/*
 * Turns a list of comma-separated setting lines into typed fields that start from built-in
 * defaults. The first token of each line picks the field, and unknown keys are skipped. Range
 * settings take a minimum and a maximum, and most of them also record their name in
 * FILTERSTOAPLLY. Lines keyed "P" are gathered as model lines. When APPLYMODEL is set, those lines
 * are checked against the maximum peptide length and cut into blocks of 11 in padroes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace WelsaTro
{
    /**
      * This class represent the configuration file.
      */
    public class Configuration
    {
        /// <summary>
        /// Only the exact text "1" turns a flag on, so "true", "yes" or " 1" all leave it false.
        /// </summary>
        internal bool APPLYMODEL = false;
        internal bool APPLYFILTER = false;
        internal bool REMOVEDUPLICATES = false;
        internal bool CALCULATEHELIX = false;
        internal string HYDROTABLE = "TM";
        internal string PREFIXID = "PEP";
        internal string SAVEFILE = "RESULTS";
        /// <summary>
        /// If parsing fails, int.TryParse writes 0, so a bad MODELANGLE or MODELTYPE value becomes
        /// 0 rather than keeping this default.
        /// </summary>
        internal int MODELANGLE = 100;
        internal int MODELTYPE = 1;
        /// <summary>
        /// Both entries start at 0 and stay 0 unless a MISSMATCH line supplies them.
        /// </summary>
        internal int[] MISSMATCH = new int[2];
        /// <summary>
        /// Range arrays hold {minimum, maximum} in that order, and a settings line with two values
        /// overwrites both entries.
        /// </summary>
        internal int[] PEPLENTH = { 18, 24 };
        internal int[] NETCHARGE = { 0, 6 };
        internal double[] MASS = { 900, 3000 };
        internal double[] HYDROMOMENT = { 0, 2 };
        internal double[] HYDROPHOBICITY = { 1, 3 };
        internal double[] DF = { 0, 5 };
        internal double[] IP = { 0, 14 };
        internal double[] AGGREGATION = { -20, 50 };
        internal double[] SCORE = { 0, 100 };
        internal double[] HELIX = { 0, 1 };
        internal double HYDROMOMENTANGLE = 100;

        /// <summary>
        /// Each entry is the whole raw line, "P" prefix included, kept in file order.
        /// </summary>
        internal List<string> MODEL = new List<string>();
        /// <summary>
        /// This holds one List&lt;string&gt; of 11 model lines per block, the last block holding
        /// any remaining lines, and it is filled only when APPLYMODEL is set.
        /// </summary>
        internal ArrayList padroes = new ArrayList();
        /// <summary>
        /// One name is added for each MASS, SCORE, HELIX, NETCHARGE, HYDROMOMENT, HYDROPHOBICITY,
        /// DF, IP or AGGREGATION line read, so a repeated key appears twice. PEPLENTH and MISSMATCH
        /// never add a name.
        /// </summary>
        internal List<string> FILTERSTOAPLLY = new List<string>();
        /// <summary>
        /// Construct using default staments
        /// </summary>
        public Configuration()
        {
            
        }
        /// <summary>
        /// Construct using a list of settings
        /// </summary>
        public Configuration(List<string> listaEntrada)
        {
            // Any exception stops the loop at the failing line. Fields set before it keep their
            // new values, the rest keep their defaults, and the constructor still returns an
            // object.
            try
            {
                foreach (string read in listaEntrada)
                {
                    // Nothing is trimmed, so a key with surrounding spaces matches no case and its
                    // line is ignored.
                    string[] recebido = read.Split(',');
                    // A line missing its value, such as "MASS,900", throws
                    // IndexOutOfRangeException when index 2 is read. By then MASS[0] already holds
                    // 900, and the catch below ends parsing.
                    switch (recebido[0])
                    {
                        case "APPLYMODEL":
                            if (recebido[1].Equals("1"))
                                APPLYMODEL = true;
                            else APPLYMODEL = false;
                            break;
                        case "APPLYFILTER":
                            if (recebido[1].Equals("1"))
                                APPLYFILTER = true;
                            else APPLYFILTER = false;
                            break;
                        case "HYDROTABLE":
                            HYDROTABLE = recebido[1];
                            break;
                        case "MODELANGLE":
                            // int.TryParse here uses the current culture, while the double
                            // settings below use the invariant culture.
                            int.TryParse(recebido[1], out MODELANGLE);
                            break;
                        case "MODELTYPE":
                            int.TryParse(recebido[1], out MODELTYPE);
                            break;
                        case "REMOVEDUPLICATES":
                            if (recebido[1].Equals("1"))
                                REMOVEDUPLICATES = true;
                            else REMOVEDUPLICATES = false;
                            break;
                        case "CALCULATEHELIX":
                            if (recebido[1].Equals("1"))
                                CALCULATEHELIX = true;
                            else CALCULATEHELIX = false;
                            break;
                        case "MISSMATCH":
                            // A failed parse writes 0 into that slot, so "MISSMATCH,x,2" gives {0,
                            // 2}.
                            int.TryParse(recebido[1], out MISSMATCH[0]);
                            int.TryParse(recebido[2], out MISSMATCH[1]);
                            break;
                        case "MASS":
                            // Because the line is split on commas, decimals must use a dot;
                            // "MASS,1000.5,2500" gives MASS = {1000.5, 2500}. The filter name is
                            // added only after both parses succeed or fail without an exception.
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out MASS[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out MASS[1]);
                            FILTERSTOAPLLY.Add("MASS");
                            break;
                        case "SCORE":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out SCORE[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out SCORE[1]);
                            FILTERSTOAPLLY.Add("SCORE");
                            break;
                        case "HELIX":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out HELIX[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out HELIX[1]);
                            FILTERSTOAPLLY.Add("HELIX");
                            break;
                        case "HYDROMOMENTANGLE":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out HYDROMOMENTANGLE);
                            break;
                        case "NETCHARGE":
                            int.TryParse(recebido[1], out NETCHARGE[0]);
                            int.TryParse(recebido[2], out NETCHARGE[1]);
                            FILTERSTOAPLLY.Add("NETCHARGE");
                            break;
                        // PEPLENTH[1] feeds the model-size check below, and it is read only after
                        // every line, so its place in the file does not matter.
                        case "PEPLENTH":
                            int.TryParse(recebido[1], out PEPLENTH[0]);
                            int.TryParse(recebido[2], out PEPLENTH[1]);
                            break;
                        case "HYDROMOMENT":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out HYDROMOMENT[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out HYDROMOMENT[1]);
                            FILTERSTOAPLLY.Add("HYDROMOMENT");
                            break;
                        case "HYDROPHOBICITY":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out HYDROPHOBICITY[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out HYDROPHOBICITY[1]);
                            FILTERSTOAPLLY.Add("HYDROPHOBICITY");
                            break;
                        case "DF":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out DF[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out DF[1]);
                            FILTERSTOAPLLY.Add("DF");
                            break;
                        case "IP":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out IP[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out IP[1]);
                            FILTERSTOAPLLY.Add("IP");
                            break;
                        case "AGGREGATION":
                            double.TryParse(recebido[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out AGGREGATION[0]);
                            double.TryParse(recebido[2], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out AGGREGATION[1]);
                            FILTERSTOAPLLY.Add("AGGREGATION");
                            break;
                        // The full line is stored, not only recebido[1], so later readers of MODEL
                        // must split it again.
                        case "P":
                            MODEL.Add(read);
                            break;
                        case "PREFIXID":
                            PREFIXID = recebido[1];
                            break;
                        case "SAVEFILE":
                            SAVEFILE = recebido[1];
                            break;
                    }
                }
                // This runs after the whole loop, so APPLYMODEL and PEPLENTH may appear in any
                // order relative to the "P" lines.
                if (APPLYMODEL)
                {
                    // The model is checked against the maximum peptide length by its count of "P"
                    // lines, not by its count of blocks. With PEPLENTH 18,24, at least 24 "P"
                    // lines are needed, and 24 lines give 3 blocks, the last with 2 lines.
                    if (MODEL.Count < PEPLENTH[1])
                        throw new Exception("Model configuration has less position them max peptide lenth. \n Adjust reduce PEPLENTH MAX or increase model size");
                    // processMODEL appends to padroes and is called only from here, once per
                    // constructed object.
                    processMODEL();
                }
            }
            catch (Exception e)
            {
                // The full exception text, including its stack trace, is shown in a Windows Forms
                // dialog, and no exception reaches the caller.
                System.Windows.Forms.MessageBox.Show("Configuration settings error: \n " + e.ToString());
            }
        }

        /// <summary>
        /// Process the MODEL
        /// </summary>
        private void processMODEL()
        {
            List<string> temp = new List<string>();
            // A trailing partial block is kept: 25 entries give 25 / 11.0 = 2.27, so 3 blocks, and
            // the last one holds the last 3 lines.
            double modelSize = MODEL.Count / 11.0;
            // Comparing the int j against the double modelSize yields exactly ceil(count / 11)
            // blocks. With 22 entries, 2.0 gives j = 0 and 1; with 0 entries, no block is added.
            for (int j = 0; j < modelSize; j++)
            {
                // The second bound stops the final block at the list's end, so it may hold fewer
                // than 11 lines.
                for (int k = 0; k < 11 && (j * 11) + k < MODEL.Count; k++)
                {
                    temp.Add(MODEL[(j * 11) + k]);
                }
                padroes.Add(temp);
                // A new list is needed because padroes keeps a reference to the old one. Reusing
                // it would make every block the same list, holding all the lines.
                temp = new List<string>();
            }
        }
        /// <summary>
        /// This field is static, so one value is shared by every Configuration and can be read
        /// without an instance.
        /// </summary>
        internal static int round = 3;
    }
}
