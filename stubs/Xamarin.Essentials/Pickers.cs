// Stands in for Xamarin.Essentials' FilePicker, MediaPicker and FileResult: the "picker" is a question on the
// console, answered with a file path (an empty line or end of input cancels).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class PickOptions
    {
    }

    public class MediaPickerOptions
    {
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync(PickOptions options = null)
        {
            return Task.FromResult(FileResult.AskOnConsole());
        }
    }

    public static class MediaPicker
    {
        public static Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null)
        {
            return Task.FromResult(FileResult.AskOnConsole());
        }
    }

    public class FileResult
    {
        internal FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FileName { get; }

        public string FullPath { get; }

        public Task<Stream> OpenReadAsync()
        {
            return Task.FromResult<Stream>(File.OpenRead(FullPath));
        }

        // Prints "[picker] path?" and reads the answer from Console.In; null means cancelled.
        internal static FileResult AskOnConsole()
        {
            Console.Out.WriteLine("[picker] path?");
            string path = Console.In.ReadLine()?.Trim();
            return string.IsNullOrEmpty(path) ? null : new FileResult(path);
        }
    }
}
