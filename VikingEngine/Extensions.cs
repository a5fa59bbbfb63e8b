/*
 * Extension methods that build a child directory or file under a DirectoryInfo, stripping
 * characters the platform rejects and joining with exactly one '/'.
 */
using System;
using System.IO;

namespace VikingEngine
{
    public static class Extensions
    {
        public static DirectoryInfo SubDir(this DirectoryInfo dir, string name)
        {
            foreach (var c in Path.GetInvalidPathChars()) name = name.Replace(c.ToString(), "");
            // For example, C:\data\ with /saves/ gives C:\data/saves.
            return new DirectoryInfo(dir.FullName.TrimEnd(new[] { '/', '\\' }) + "/" + name.Trim(new[] { '/', '\\' }));
        }
        public static FileInfo SubFile(this DirectoryInfo dir, string name)
        {
            foreach (var c in Path.GetInvalidFileNameChars()) name = name.Replace(c.ToString(), "");
            return new FileInfo(dir.FullName.TrimEnd(new[] { '/', '\\' }) + "/" + name.Trim(new[] { '/', '\\' }));
        }
    }
}
