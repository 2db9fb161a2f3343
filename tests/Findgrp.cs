/*
 * Runs the findgrp command through the stubs/start script as a separate process and checks its
 * exit code and standard output. A known user gives 1 and one group per line; an unknown user, a
 * login with filter characters and /? give 0; an unreachable directory gives 2 with a message.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    // findgrp lancé comme un utilisateur le lance : stubs/start findgrp <login>
    public class Findgrp
    {
        internal static string Racine
        {
            get
            {
                string dossier = System.AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test binaries' folder to the one holding GestRP.sln; past the
                // root GetDirectoryName returns null and Path.Combine throws.
                while (!File.Exists(Path.Combine(dossier, "GestRP.sln"))) { dossier = Path.GetDirectoryName(dossier); }
                return dossier;
            }
        }

        static int Lancer(out string sortie, string arguments, string serveur = null)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Racine, "stubs", "start"), "findgrp " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Removed so the machine running the tests does not hand its own domain to findgrp.
            info.EnvironmentVariables.Remove("USERDOMAIN");
            if (serveur != null) { info.EnvironmentVariables["LDAP_SERVER"] = serveur; }
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot block the
                // child while the parent waits.
                sortie = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void Liste_les_groupes_de_l_utilisateur()
        {
            string sortie;
            Assert.Equal(1, Lancer(out sortie, "jdupont"));
            Assert.Equal(new[] { "2nde3", "eleves" }, sortie.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void Utilisateur_inconnu()
        {
            string sortie;
            Assert.Equal(0, Lancer(out sortie, "inconnu"));
            Assert.Equal("Utilisateur inconnu non trouvé dans le domaine ECOLE\n", sortie);
        }

        [Fact]
        public void Les_caracteres_de_filtre_valent_a_la_lettre()
        {
            string sortie;
            // The quoted j* must reach findgrp as a literal login and not match jdupont as a
            // wildcard.
            Assert.Equal(0, Lancer(out sortie, "'j*'"));
            Assert.StartsWith("Utilisateur j* non trouvé", sortie);
        }

        [Fact]
        public void Annuaire_injoignable()
        {
            string sortie;
            // Nothing listens on port 1, so the directory is unreachable and findgrp must return
            // 2.
            Assert.Equal(2, Lancer(out sortie, "jdupont", "localhost:1"));
            Assert.Equal("Active directory non trouvée sur le domaine ECOLE\n", sortie);
        }

        [Fact]
        public void Aide()
        {
            string sortie;
            Assert.Equal(0, Lancer(out sortie, "/?"));
            Assert.Contains("Syntaxe de la commande :\nfindgrp nomlogin\n", sortie);
        }
    }
}
