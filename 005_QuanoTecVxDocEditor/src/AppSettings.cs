/*
 * Supplies schema, stylesheet and auxiliary XML file names for a given format version. A single
 * shared instance reads six name patterns from the application's appSettings section once, and
 * substitutes a built-in default for each key that is missing. Each getter then puts the version
 * in place of the pattern's '*'. Access goes through Instance, since the constructor is private.
 */
using System;
using System.Configuration;

namespace QuanoTec.VxDocEditor
{
    class AppSettings
    {
        /// <summary>
        /// Singleton Pattern
        /// </summary>
        private static AppSettings instance;
        /// <summary>
        /// ConfigurationManager returns null for a missing key, which is what the default checks
        /// below test. A key that is present with an empty value stays empty and is not replaced by
        /// its default.
        /// </summary>
        AppSettings() {
            XsdFileEFattura = (ConfigurationManager.AppSettings["XsdFileEFattura"]);
            XsdFileSDI = (ConfigurationManager.AppSettings["XsdFileSDI"]);
            XslFileSDI = (ConfigurationManager.AppSettings["XslFileSDI"]);
            AssosoftwareXslFileSDI = (ConfigurationManager.AppSettings["GarsavoXslFileSDI"]);
            AdditionalFile = (ConfigurationManager.AppSettings["AdditionalFile"]);
            SummaryFile = (ConfigurationManager.AppSettings["SummaryFile"]);

            /*---------------*/
            /* DEFAULT VALUE */
            /*---------------*/
            if (XsdFileSDI == null)
            { XsdFileSDI = "fatturasdi_v*.xsd"; }
            if (XslFileSDI == null)
            { XslFileSDI = "fatturasdi_v*.xsl"; }
            if (AssosoftwareXslFileSDI == null)
            { AssosoftwareXslFileSDI = "fatturasdi_v*_garsavo.xsl"; }

            if (XsdFileEFattura == null)
            { XsdFileEFattura = "fatturab2bTS_v*.xsd"; }
            if (AdditionalFile == null)
            { AdditionalFile = "fatturasdi_v*_additional.xml"; }
            if (SummaryFile == null)
            { SummaryFile = "fatturasdi_v*_summary.xml"; }

        }

        public static AppSettings Instance
        {
            // Builds the instance on first access while the field is null and returns the stored
            // object afterwards, so the configuration is not read again.
            get
            {
                // Use 'Lazy initialization'
                if (instance == null)
                {
                    instance = new AppSettings();
                }
                return instance;
            }
        }

        private string XsdFile { get; set; }
        private string XsdFileEFattura { get; set; }
        private string XsdFileSDI { get; set; }
        private string XslFileSDI { get; set; }
        private string AssosoftwareXslFileSDI { get; set; }
        private string AdditionalFile { get; set; }
        private string SummaryFile { get; set; }

        /// <summary>
        /// Replaces every '*' with the version, e.g. the default "fatturab2bTS_v*.xsd" with "1.2"
        /// gives "fatturab2bTS_v1.2.xsd". A pattern without '*' comes back unchanged.
        /// </summary>
        public string GetXsdFileEFattura(string formatVersion)
        {
            return XsdFileEFattura.Replace("*", formatVersion);
        }

        public string GetXsdFileSDI(string formatVersion)
        {
            return XsdFileSDI.Replace("*", formatVersion);
        }

        public string GetXslFileSDI(string formatVersion)
        {
            return XslFileSDI.Replace("*", formatVersion);
        }

        public string GetAssosoftwareXslFileSDI(string formatVersion)
        {
            return AssosoftwareXslFileSDI.Replace("*", formatVersion);
        }

        public string GetAdditionalFile(string formatVersion)
        {
            return AdditionalFile.Replace("*", formatVersion);
        }

        public string GetSummaryFile(string formatVersion)
        {
            return SummaryFile.Replace("*", formatVersion);
        }

    }
}
