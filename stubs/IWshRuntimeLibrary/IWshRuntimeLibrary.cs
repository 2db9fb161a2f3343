// Stand-in for the Windows Script Host object model (COM library IWshRuntimeLibrary), for Mono,
// with only the members that GestRP Admin calls: a shortcut is saved as a plain text file holding
// its target, arguments, icon and description.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string IconLocation { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new Raccourci(PathLink);
        }
    }

    class Raccourci : IWshShortcut
    {
        private readonly string chemin;

        public Raccourci(string chemin)
        {
            this.chemin = chemin;
        }

        public string TargetPath { get; set; }
        public string Arguments { get; set; }
        public string IconLocation { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            File.WriteAllLines(chemin, new[] {
                "TargetPath=" + TargetPath, "Arguments=" + Arguments,
                "IconLocation=" + IconLocation, "Description=" + Description });
        }
    }
}
