using System;

namespace VALLAREX.Utils.Configuration
{
    /// <summary>
    /// Contiene il path del file che sta cambiando
    /// </summary>
    public class ConfigFileChangedEventArgs : EventArgs
    {
        #region protected fields
        //--path del file
        private string m_path;
        //--nome della configurzione
        private string m_ConfigName;
        #endregion
        
        /// <summary>
        /// Constructor for the Event Args
        /// </summary>
        /// <param name="p_path">The fully qualified path for the file or directory that has changed</param>
        /// <param name="p_ConfigName">The configuration that has changed </param>
        public ConfigFileChangedEventArgs(string p_path, string p_ConfigName)
        {
            // Both values are set once here and exposed as read-only, so a handler cannot change
            // what other handlers see.
            m_path = p_path;
            m_ConfigName = p_ConfigName;
        }


        /// <summary>
        /// The fully qualified path for the file or directory that has changed
        /// </summary>
        public string FilePath
        {
            get
            {
                return m_path;
            }

        }

        /// <summary>
        /// Name of configuration as defined in the appSettings section of the configuration
        /// file.
        /// </summary>
        public string ConfigName
        {
            get
            {
                return m_ConfigName;
            }
        }


    }
}
