using System;
using System.IO;

namespace GardeRel
{
    /// <summary>
    /// Platform file storage for text and streams.
    /// </summary>
    public interface IFileManager
    {
        /// <summary>
		/// creates a file on the targeted path and sets the text inside that file
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="filename">Filename.</param>
		/// <param name="text">Text.</param>
		/// <param name="overWrite">true if you want to overwrite the existing file or false if you're just updating the existing file.</param>
		bool SaveText (String filename, string text, bool overWrite = true);


        /// <summary>
        /// Loads a file as text
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="filename">Filename.</param>
        string LoadText(String filename);

	    /// <summary>
		/// Loads the file.
		/// </summary>
		/// <returns>The file.</returns>
		/// <param name="filename">Filename.</param>
		Stream LoadFile(String filename);

        /// <summary>
        /// Checks if the file exist on the given path, by default it will search on Bundle's MainBundle.Path
        /// </summary>
        /// <returns><c>true</c>, if exist was fileed, <c>false</c> otherwise.</returns>
        /// <param name="filename">Filename.</param>
        /// <param name="path">Path.</param>
        bool exist(string filename, string path = "");

        /// <summary>
        /// Delete the specified file and path (default is Bundle's MainBundle.Path)
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="documentsPath">Documents path.</param>
		bool delete(String filename, string documentsPath = "");

        /// <summary>
        /// Gets the full path of specified file path, default is DocumentsPath (platform dependent)
        /// </summary>
        /// <returns>The full path.</returns>
        string getFullPath ();
    }
}
