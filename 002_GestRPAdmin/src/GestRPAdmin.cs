/*
 * Drives the Zones operations from one window. On Load it fills a Zones object from appSettings by
 * reflection and lists the directory's groups in the combo box. Each button then reads the chosen
 * group or the text fields, calls one Zones method and writes a sentence for its result in
 * lblStatut. Buttons that need a group go through Groupechoisi first and stop when nothing is
 * selected, and Resultat turns short codes into text. The archive and owners jobs take the
 * progress bar and run on a background thread through Entache.
 */
using System;
using System.Configuration;
using System.DirectoryServices;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GestRP_Admin
{
    /// <summary>
    /// The main window: one button per job of Zones, each saying its result in the status line.
    /// </summary>
    public partial class GestRPAdmin : Form
    {
        /// <summary>
        /// Set only in GestRPAdmin_Load and used by every click handler, so it is null until Load
        /// has run.
        /// </summary>
        private Zones zones;

        public GestRPAdmin()
        {
            InitializeComponent();
        }

        //========================
        //Au chargement : la zone réglée par App.config et la liste des groupes du domaine
        private void GestRPAdmin_Load(object sender, EventArgs e)
        {
            // Each Zones property reads the appSettings key of the same name.
            zones = new Zones();
            // Every public property of Zones is set this way, so each one needs an appSettings key
            // of the same name; a missing key gives null, which is stored as is.
            foreach (PropertyInfo propriete in typeof(Zones).GetProperties())
            {
                propriete.SetValue(zones, ConfigurationManager.AppSettings[propriete.Name]);
            }
            lblInfos.Text = Properties.Resources.strnom + " " + Properties.Resources.strversion + " - " + Properties.Resources.strmail;
            try
            {
                // A group shows its description where it has one, else its login name.
                string[] proprecup = { "Description", "sAMAccountName" };
                // Any exception from the search or from reading a result lands in the catch below;
                // groups added before it stay in the list.
                foreach (SearchResult Fichegrp in zones.RechercheAD("(objectClass=group)", proprecup))
                {
                    // Value always holds the login name, which every handler passes to Zones,
                    // while Name may be the description.
                    string nomgrp = Fichegrp.Properties["sAMAccountName"][0].ToString();
                    cboGroupes.Items.Add(new ListItem
                    {
                        Name = Fichegrp.Properties["Description"].Count > 0 ? Fichegrp.Properties["Description"][0].ToString() : nomgrp,
                        Value = nomgrp
                    });
                }
            }
            catch
            {
                lblStatut.Text = "L'annuaire ne répond pas : aucun groupe n'est listé.";
            }
        }

        // Renvoie le groupe choisi, ou null après l'avoir signalé
        private string Groupechoisi()
        {
            // The as cast gives null both when nothing is selected and when the item is not a
            // ListItem.
            ListItem choix = cboGroupes.SelectedItem as ListItem;
            if (choix == null)
            {
                lblStatut.Text = "Choisissez d'abord un groupe.";
                return null;
            }
            return choix.Value;
        }

        // Une phrase par valeur de retour : 1 fait, 0 déjà fait ou groupe absent, -1 erreur
        private static string Resultat(short code, string fait, string zero, string erreur)
        {
            // Example: Resultat(0, a, b, c) returns b; any code other than 1 or 0, such as -1 or
            // 2, returns c.
            return code == 1 ? fait : code == 0 ? zero : erreur;
        }

        // Archive and owners report through ProgressBar.Invoke, so they run on a worker thread
        // and their result is shown when they end.
        private void Entache(string encours, Func<string> tache)
        {
            // Reset first so the bar shows only this run's progress.
            barreProgression.Value = 0;
            lblStatut.Text = encours;
            Thread fil = new Thread(() =>
            {
                string resultat;
                // An exception from the task becomes the status text instead of ending the thread
                // unhandled.
                try { resultat = tache(); }
                catch (Exception ex) { resultat = "Erreur : " + ex.Message; }
                // The label belongs to the UI thread, so the update is marshalled there with
                // Invoke, and the worker waits for it.
                Invoke(new MethodInvoker(() => { lblStatut.Text = resultat; }));
            });
            // A background thread does not keep the process alive if the window closes while the
            // task is still running.
            fil.IsBackground = true;
            fil.Start();
        }

        private void btnDepose_Click(object sender, EventArgs e)
        {
            string nomgrp = Groupechoisi();
            if (nomgrp == null) { return; }
            // Here 0 is reported as the folder already existing.
            lblStatut.Text = Resultat(zones.Faitdepose(nomgrp), "Dossier de dépôt de " + nomgrp + " créé.",
                "Le dossier de dépôt de " + nomgrp + " existe déjà.", "Erreur lors de la création du dossier de dépôt de " + nomgrp + ".");
        }

        private void btnEnonce_Click(object sender, EventArgs e)
        {
            string nomgrp = Groupechoisi();
            if (nomgrp == null) { return; }
            lblStatut.Text = Resultat(zones.Faitenonce(nomgrp), "Dossier d'énoncés de " + nomgrp + " créé.",
                "Le dossier d'énoncés de " + nomgrp + " existe déjà.", "Erreur lors de la création du dossier d'énoncés de " + nomgrp + ".");
        }

        private void btnTravail_Click(object sender, EventArgs e)
        {
            string nomgrp = Groupechoisi();
            if (nomgrp == null) { return; }
            // The sub-group and ID texts are passed to Zones as typed, with no check in this
            // handler.
            lblStatut.Text = Resultat(zones.Creersoustravgrp(nomgrp, txtSousgroupe.Text, txtIdgroupe.Text), "Dossier de travail " + txtSousgroupe.Text + " de " + nomgrp + " créé.",
                "Le dossier de travail " + txtSousgroupe.Text + " de " + nomgrp + " existe déjà.", "Erreur lors de la création du dossier de travail " + txtSousgroupe.Text + " de " + nomgrp + ".");
        }

        private void btnZoneeleves_Click(object sender, EventArgs e)
        {
            string nomgrp = Groupechoisi();
            if (nomgrp == null) { return; }
            // Unlike the folder buttons, 0 here means the group was not found in the directory.
            lblStatut.Text = Resultat(zones.FaitZoneeleves(nomgrp), "Zone élèves de " + nomgrp + " refaite.",
                "Groupe " + nomgrp + " non trouvé dans l'annuaire.", "Erreur lors de la création de la zone élèves de " + nomgrp + ".");
        }

        private void btnVidezone_Click(object sender, EventArgs e)
        {
            // No group is needed, and VideZoneleves returns a bool, so there are only two
            // messages.
            lblStatut.Text = zones.VideZoneleves() ? "Zone élèves vidée." : "Erreur lors du vidage de la zone élèves.";
        }

        private void btnArchives_Click(object sender, EventArgs e)
        {
            // Needs no group; the progress bar is handed to Zones, which updates it from the
            // worker thread.
            Entache("Archivage en cours...", () => Resultat(zones.ArchivesEnonceDepose(barreProgression), "Énoncés et dépôts archivés.",
                "L'archive du jour existe déjà.", "Erreur lors de l'archivage des énoncés et des dépôts."));
        }

        private void btnProprietaires_Click(object sender, EventArgs e)
        {
            string nomgrp = Groupechoisi();
            if (nomgrp == null) { return; }
            // The group is read on the UI thread before the thread starts, and the lambda captures
            // that string.
            Entache("Propriétaires en cours...", () => Resultat(zones.FixeProprietaire(nomgrp, barreProgression), "Propriétaires fixés pour " + nomgrp + ".",
                "Groupe " + nomgrp + " non trouvé dans l'annuaire.", "Erreur lors du changement de propriétaire pour " + nomgrp + "."));
        }

        private void btnQuotadossier_Click(object sender, EventArgs e)
        {
            // The quota server and template are read from appSettings on each click; the folder
            // and quota texts are passed unchecked.
            bool fait = zones.Reglequotadossier(txtDossier.Text, ConfigurationManager.AppSettings["serveurquota"], txtQuota.Text, ConfigurationManager.AppSettings["modelequota"]);
            lblStatut.Text = fait ? "Quota de " + txtDossier.Text + " réglé." : "Le quota de " + txtDossier.Text + " n'a pas pu être réglé.";
        }

        private void btnQuotagroupe_Click(object sender, EventArgs e)
        {
            string nomgrp = Groupechoisi();
            if (nomgrp == null) { return; }
            // Uses the chosen group and txtQuota; the folder field plays no part here.
            lblStatut.Text = zones.Reglequota(nomgrp, txtQuota.Text) ? "Quota des membres de " + nomgrp + " réglé." : "Le quota des membres de " + nomgrp + " n'a pas pu être réglé.";
        }

        private void btnLirequota_Click(object sender, EventArgs e)
        {
            // Whatever Lirequotadossier returns is appended after the folder name, with no check
            // of success.
            lblStatut.Text = "Quota de " + txtDossier.Text + " : " + zones.Lirequotadossier(txtDossier.Text, ConfigurationManager.AppSettings["serveurquota"]);
        }
    }
}
