using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GestRP_Admin;
using Xunit;

namespace Tests
{
    // La fenêtre GestRPAdmin ouverte comme Program.Main l'ouvre, sur son propre fil, dans un dossier
    // de travail neuf où Zones fait ses zones ; stubs/ passe en tête du PATH pour powershell.exe.
    public class Fenetre : IDisposable
    {
        private readonly GestRPAdmin fenetre;
        private readonly Thread fil;
        internal readonly string Travail = Path.Combine(Path.GetTempPath(), "gestrp-tests-" + Guid.NewGuid().ToString("N"));

        public Fenetre()
        {
            string stubs = Path.Combine(Findgrp.Racine, "stubs");
            Process.Start(Path.Combine(stubs, "ldap", "start")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            Directory.CreateDirectory(Path.Combine(Travail, "C:", "Windows", "System32"));
            Environment.CurrentDirectory = Travail;
            GestRPAdmin cree = null;
            ManualResetEvent ouverte = new ManualResetEvent(false);
            fil = new Thread(() =>
            {
                cree = new GestRPAdmin();
                cree.Shown += (s, e) => ouverte.Set();
                Application.Run(cree);
            });
            fil.SetApartmentState(ApartmentState.STA);
            fil.Start();
            Assert.True(ouverte.WaitOne(60000), "la fenêtre ne s'ouvre pas");
            fenetre = cree;
        }

        internal T Sur<T>(Func<T> action)
        {
            return (T)fenetre.Invoke(action);
        }

        internal Control Controle(string nom)
        {
            return fenetre.Controls.Find(nom, true).Single();
        }

        internal ComboBox Groupes
        {
            get { return (ComboBox)Controle("cboGroupes"); }
        }

        internal string Statut
        {
            get { return Sur(() => Controle("lblStatut").Text); }
        }

        // Choisit le groupe de cette valeur ; null : aucun groupe choisi
        internal void Choisir(string valeur)
        {
            Sur(() => Groupes.SelectedItem = Groupes.Items.Cast<ListItem>().FirstOrDefault(g => g.Value == valeur));
        }

        internal void Saisir(string nom, string texte)
        {
            Sur(() => Controle(nom).Text = texte);
        }

        // Clique le bouton et rend la ligne d'état, une fois la tâche finie pour celles qui
        // tournent sur un autre fil
        internal string Cliquer(string bouton)
        {
            string avant = Sur(() => { Controle("lblStatut").Text = ""; ((Button)Controle(bouton)).PerformClick(); return Controle("lblStatut").Text; });
            for (int i = 0; i < 600 && avant.EndsWith("en cours...") && Statut == avant; i++) { Thread.Sleep(100); }
            return Statut;
        }

        public void Dispose()
        {
            Sur(() => { fenetre.Close(); return 0; });
            fil.Join();
            Directory.Delete(Travail, true);
        }
    }

    [CollectionDefinition("Fenetre")]
    public class CollectionFenetre : ICollectionFixture<Fenetre> { }
}
