/*
 * Drives the GestRP Admin window through a shared fixture: each test picks a group, fills text
 * boxes, clicks a button, then checks the status text that the click returns. It also checks the
 * folders and shortcut files that the click leaves under the fixture's work directory. Running
 * lambdas through Sur reads control state such as list items and label text. Several tests click
 * the same button twice to show that an existing folder is reported and not rebuilt.
 */
using System.IO;
using System.Linq;
using GestRP_Admin;
using Xunit;

namespace Tests
{
    // Sous Mono, les droits NTFS lèvent une exception : les dossiers sont faits, puis le job rend -1.
    // Ces tests vérifient ce qui tourne ici, jamais cet échec.
    [Collection("Fenetre")]
    public class GestRPAdminTests
    {
        /// <summary>
        /// The fixture is injected by xUnit for the "Fenetre" collection, so every test here drives
        /// that one window and its leftover text box contents.
        /// </summary>
        private readonly Fenetre f;

        public GestRPAdminTests(Fenetre fenetre)
        {
            f = fenetre;
        }

        /// <summary>
        /// Builds paths under the fixture's "zones" folder: Chemin("depot/profs") gives
        /// Travail/zones/depot/profs.
        /// </summary>
        private string Chemin(string relatif)
        {
            return Path.Combine(f.Travail, "zones", relatif);
        }

        [Fact]
        public void La_fenetre_liste_les_groupes_de_l_annuaire()
        {
            // Each item is shown as display text and value, so "Seconde 3" is the label of the
            // group that Choisir("2nde3") selects.
            Assert.Equal(new[] { "Seconde 3:2nde3", "eleves:eleves", "profs:profs" },
                f.Sur(() => f.Groupes.Items.Cast<ListItem>().Select(g => g.ToString() + ":" + g.Value).ToArray()));
            Assert.Equal("GestRP Admin 1.0 - admin@ecole.local", f.Sur(() => f.Controle("lblInfos").Text));
        }

        [Fact]
        public void Zone_eleves_un_raccourci_par_eleve_puis_videe()
        {
            f.Choisir("2nde3");
            Assert.Equal("Zone élèves de 2nde3 refaite.", f.Cliquer("btnZoneeleves"));
            // The file names are sorted so the result does not depend on the order in which the
            // directory lists them; there is one .lnk per member of 2nde3.
            Assert.Equal(new[] { "jdupont.lnk", "mcurie.lnk" }, Directory.GetFiles(Chemin("eleves/2nde3")).Select(Path.GetFileName).OrderBy(n => n));
            // The shortcut is read as plain text lines, and its Arguments line must point at the
            // member's home folder under zones\homes.
            Assert.Contains("Arguments=/e, /root,zones\\homes\\mcurie", File.ReadAllLines(Chemin("eleves/2nde3/mcurie.lnk")));
            Assert.Contains("Description=zone documents de Curie Marie", File.ReadAllLines(Chemin("eleves/2nde3/mcurie.lnk")));

            Assert.Equal("Zone élèves vidée.", f.Cliquer("btnVidezone"));
            Assert.False(Directory.Exists(Chemin("eleves/2nde3")));
        }

        [Fact]
        public void Dossiers_de_depot_et_d_enonces_faits_une_fois()
        {
            f.Choisir("profs");
            f.Cliquer("btnDepose");
            Assert.True(Directory.Exists(Chemin("depot/profs")));
            // The second click must report the folder as existing, which shows the first click
            // created it.
            Assert.Equal("Le dossier de dépôt de profs existe déjà.", f.Cliquer("btnDepose"));
            f.Cliquer("btnEnonce");
            Assert.True(Directory.Exists(Chemin("enonces/profs")));
            Assert.Equal("Le dossier d'énoncés de profs existe déjà.", f.Cliquer("btnEnonce"));
        }

        [Fact]
        public void Dossier_de_travail_d_un_sous_groupe()
        {
            // The test creates the parent groupes/eleves folder itself before asking for the
            // sub-group folder.
            Directory.CreateDirectory(Chemin("groupes/eleves"));
            f.Choisir("eleves");
            f.Saisir("txtSousgroupe", "grpA");
            f.Saisir("txtIdgroupe", "1");
            f.Cliquer("btnTravail");
            Assert.True(Directory.Exists(Chemin("groupes/eleves/grpA")));
            Assert.Equal("Le dossier de travail grpA de eleves existe déjà.", f.Cliquer("btnTravail"));
        }

        [Fact]
        public void Archive_du_jour_faite_une_fois()
        {
            Directory.CreateDirectory(Chemin("enonces"));
            Directory.CreateDirectory(Chemin("depot"));
            f.Cliquer("btnArchives");
            // The expected folder name uses the local date in day-month-year form after
            // "archive-".
            string jour = "archive-" + System.DateTime.Now.ToString("dd-MM-yyyy");
            Assert.True(Directory.Exists(Chemin("enonces/" + jour)) && Directory.Exists(Chemin("depot/" + jour)));
            Assert.Equal("L'archive du jour existe déjà.", f.Cliquer("btnArchives"));
        }

        [Fact]
        public void Proprietaires_d_un_groupe_absent_de_l_annuaire()
        {
            // An item whose value is not in the directory is added so the owners button reaches
            // its not-found message.
            f.Sur(() => f.Groupes.Items.Add(new ListItem { Name = "Parti", Value = "parti" }));
            f.Choisir("parti");
            Assert.Equal("Groupe parti non trouvé dans l'annuaire.", f.Cliquer("btnProprietaires"));
        }

        [Fact]
        public void Sans_groupe_choisi_rien_n_est_fait()
        {
            Directory.CreateDirectory(Chemin("depot"));
            // The depot listing is taken before the clicks and compared afterwards to show that no
            // entry was created.
            string[] avant = Directory.GetFileSystemEntries(Chemin("depot"));
            f.Choisir(null);
            Assert.Equal("Choisissez d'abord un groupe.", f.Cliquer("btnDepose"));
            Assert.Equal("Choisissez d'abord un groupe.", f.Cliquer("btnProprietaires"));
            Assert.Equal(avant, Directory.GetFileSystemEntries(Chemin("depot")));
        }

        [Fact]
        public void Quota_d_un_dossier_regle_lu_puis_retire()
        {
            f.Saisir("txtDossier", "zones\\partage");
            f.Saisir("txtQuota", "2");
            Assert.Equal("Quota de zones\\partage réglé.", f.Cliquer("btnQuotadossier"));
            // Traced: "2" is set as 2 Go, and "abc" is refused and leaves 2 Go in place. "non"
            // removes the quota, and "0.5" reads back as 512 Mo, that is 0.5 × 1024.
            Assert.Equal("Quota de zones\\partage : 2 Go", f.Cliquer("btnLirequota"));
            f.Saisir("txtQuota", "abc");
            Assert.Equal("Le quota de zones\\partage n'a pas pu être réglé.", f.Cliquer("btnQuotadossier"));
            Assert.Equal("Quota de zones\\partage : 2 Go", f.Cliquer("btnLirequota"));
            f.Saisir("txtQuota", "non");
            f.Cliquer("btnQuotadossier");
            Assert.Equal("Quota de zones\\partage : pas de quota", f.Cliquer("btnLirequota"));
            f.Saisir("txtQuota", "0.5");
            f.Cliquer("btnQuotadossier");
            Assert.Equal("Quota de zones\\partage : 512 Mo", f.Cliquer("btnLirequota"));
        }

        [Fact]
        public void Quota_des_membres_d_un_groupe()
        {
            // Giving jdupont his own 2 Go quota first lets the group-wide 5 Go visibly replace it.
            // The later "non" then clears it for the members.
            f.Saisir("txtDossier", "zones\\homes\\jdupont");
            f.Saisir("txtQuota", "2");
            f.Cliquer("btnQuotadossier");
            f.Choisir("2nde3");
            f.Saisir("txtQuota", "5");
            Assert.Equal("Quota des membres de 2nde3 réglé.", f.Cliquer("btnQuotagroupe"));
            Assert.Equal("Quota de zones\\homes\\jdupont : 5 Go", f.Cliquer("btnLirequota"));
            f.Saisir("txtQuota", "non");
            Assert.Equal("Quota des membres de 2nde3 réglé.", f.Cliquer("btnQuotagroupe"));
            Assert.Equal("Quota de zones\\homes\\jdupont : pas de quota", f.Cliquer("btnLirequota"));
        }
    }
}
