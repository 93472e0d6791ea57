// Stand-in for Xamarin.Essentials (served, but its netstandard build throws for MainThread and MediaPicker):
// just the members called. The device's gallery is the folder Pictures of the data folder; its camera writes a blank image.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        /// <summary>Runs the action at once on the main thread, else posts it there.</summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else Device.BeginInvokeOnMainThread(action);
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath) { FullPath = fullPath; FileName = Path.GetFileName(fullPath); }
        public string FullPath { get; }
        public string FileName { get; set; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class MediaPicker
    {
        static string Data_Folder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

        // A 1x1 white PNG: the camera's blank placeholder picture.
        static readonly byte[] Blank_Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

        public static Task<FileResult> CapturePhotoAsync()
        {
            string path = Path.Combine(Path.GetTempPath(), "camera_" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(path, Blank_Png);
            return Task.FromResult(new FileResult(path));
        }

        /// <summary>The first picture of the gallery, or null when it is empty.</summary>
        public static Task<FileResult> PickPhotoAsync()
        {
            string gallery = Path.Combine(Data_Folder, "Pictures");
            string first = Directory.Exists(gallery) ? Directory.GetFiles(gallery).OrderBy(f => f).FirstOrDefault() : null;
            return Task.FromResult(first == null ? null : new FileResult(first));
        }
    }

    /// <summary>The device opens the address (printed on its screen).</summary>
    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("opened " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Share
    {
        public static Task RequestAsync(string text, string title)
        {
            Console.WriteLine("shared " + text);
            return Task.CompletedTask;
        }
    }
}
