/*
 * Settings object that the Camtasia output reads and its preferences manager stores as XML. The
 * initializers give the defaults: no prompting, so captures autosave into the user's Documents
 * folder, and save prompts start at the C: root.
 */
using System;

namespace Camtasia
{
    public class Preferences
    {
        /// <summary>
        /// Ask the user to choose a save file before opening Camtasia or just save file to hard-coded directory
        /// </summary>
        public bool PromptToSave { get; set; }

        /// <summary>
        /// Where to save captures, if not prompted
        /// </summary>
        public string DefaultAutosaveLocation { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Where to start the save file prompt. Should be the last place a save was done
        /// </summary>
        public string DefaultPromptSaveLocation { get; set; } = "C:\\";
    }
}
