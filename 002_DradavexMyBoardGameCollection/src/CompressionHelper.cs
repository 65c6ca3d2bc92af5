/*
 * Wraps System.IO.Compression to write files into a new zip archive and to open the first entry of
 * an archive as a readable stream. Errors become false or null instead of exceptions, and only
 * Compress also reports them to crash tracking.
 */
using Dradavex.MyBoardGameCollection.Extensions;
using Microsoft.AppCenter.Crashes;
using System;
using System.IO;
using System.IO.Compression;

namespace Dradavex.MyBoardGameCollection
{
    public class CompressionHelper
    {
        public static bool Compress(string[] filesToZip, string destinationZipFullPath)
        {
            try
            {
                // ZipArchiveMode.Create needs a new file, so an earlier archive at the same path
                // is deleted first.
                if (File.Exists(destinationZipFullPath))
                {
                    File.Delete(destinationZipFullPath);
                }

                using (ZipArchive zip = ZipFile.Open(destinationZipFullPath, ZipArchiveMode.Create))
                {
                    foreach (string file in filesToZip)
                    {
                        // Entries are named by file name only, so the archive holds no directory
                        // structure.
                        zip.CreateEntryFromFile(file, Path.GetFileName(file), CompressionLevel.Optimal);
                    }
                }
                
                // Success is judged by whether the archive file exists once it has been closed.
                return File.Exists(destinationZipFullPath);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, null);
                Console.WriteLine("Exception: " + ex.Message);
                return false;
            }
        }

        public static Stream GetStreamFromCompressedFile(string zipFilePath)
        {
            try
            {
                ZipArchive archive = ZipFile.OpenRead(zipFilePath);
                if (archive.Entries.Count == 0)
                {
                    return null;
                }

                // Only the first entry is returned, and any other entries are ignored.
                return archive.Entries[0].Open();
            }
            catch
            {
                return null;
            }
        }

        public static Stream GetStreamFromCompressedStream(Stream stream)
        {
            try
            {
                // The archive reads the caller's stream directly; input that is not a zip throws,
                // and the catch turns that into null.
                ZipArchive archive = new ZipArchive(stream);
                if (archive.Entries.Count == 0)
                {
                    return null;
                }

                return archive.Entries[0].Open();
            }
            catch
            {
                return null;
            }
        }
    }
}
