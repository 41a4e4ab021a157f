/*
 * Looks up localized text by key in the embedded ExtStr resources and turns escaped newline
 * sequences into real line breaks.
 */
using System;
using System.Text;

namespace eLeReSConfigurator
{
    /// <summary>
    /// reading the resources embedded for languange support
    /// </summary>
    public static class ResManager
    {
        private static System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("eLeReSConfigurator.ExtStr",
            System.Reflection.Assembly.GetExecutingAssembly());
        public static String getLString(string key)
        {
            string retVal = m_ResourceManager.GetString(key);
            // The escaped "\r\n" pair is replaced before the lone "\n", otherwise its "\n" would
            // be swapped first and leave a stray "\r" behind.
            retVal = retVal.Replace("\\r\\n", Environment.NewLine);
            retVal = retVal.Replace("\\n", Environment.NewLine);
            return retVal;
        }
    }
}
