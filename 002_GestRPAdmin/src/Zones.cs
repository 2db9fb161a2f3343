/*
 * Creates per-group drop, statement and work folders on shared disks, with NTFS access rules
 * naming domain groups. It also fills a per-group folder with Explorer shortcuts to each member's
 * home, moves current folders into dated archive folders, resets file owners in members' homes,
 * and sets, removes or reads FSRM quotas by running PowerShell. Group members come from an LDAP
 * subtree search under Dcdomaine, and every method reads the path and domain properties, so the
 * caller sets these first. The short-returning methods give 1 when done, 0 when nothing was done
 * and -1 when an exception is caught inside them.
 */
using IWshRuntimeLibrary;
using System;
using System.Configuration;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GestRP_Admin
{
    class Zones
    {
        /// <summary>
        /// Path roots are joined to a group or login name with a single backslash, as in
        /// Chemindepo\2A.
        /// </summary>
        public string Chemindepo { get; set; }
        /// <summary>
        /// Prefix for every account in access rules and owners, written Nomdomaine\name, so group
        /// 2A becomes DOMAINE\2A when Nomdomaine is DOMAINE.
        /// </summary>
        public string Nomdomaine { get; set; }
        public string Cheminenon { get; set; }
        public string Cheminzoneeleves { get; set; }
        public string Cheminzonegroupe { get; set; }
        public string Cheminzonehome { get; set; }
        public string Dcdomaine { get; set; }
        public string grpEleves { get; set; }
        public string grpProfs { get; set; }
        /// <summary>
        /// Home root as seen on serveurHomes, used only inside the PowerShell command;
        /// Cheminzonehome is the home root used for shortcuts and owner changes.
        /// </summary>
        public string Cheminlocalhomes { get; set; }
        public string serveurHomes { get; set; }
        /// <summary>
        /// Prefix for both the search root and each member distinguished name opened as a
        /// DirectoryEntry.
        /// </summary>
        private string ldapchem = "LDAP://";

        //========================
        //Recherche dans l'AD
        // strfiltre= le filtre de recherche
        // Proprecup un tableau des propriétes à récupérer 
        internal SearchResultCollection RechercheAD(string strfiltre, string[] Proprecup)
        {
            // Searches the whole subtree under the domain root and loads only the listed
            // properties; callers escape any value put in the filter, as EchapperFiltre does for
            // group names. The root entry is closed here and the result collection is handed to
            // the caller.
            DirectoryEntry objetdomaine = new DirectoryEntry(ldapchem + Dcdomaine);
            DirectorySearcher objetchercheur = new DirectorySearcher
                (objetdomaine, strfiltre, Proprecup, SearchScope.Subtree);
            SearchResultCollection resultats = objetchercheur.FindAll();
            objetdomaine.Close();
            objetdomaine.Dispose();
            return resultats;
        }

        //valide si l'ojet est du type typeatrouver==user= utilisateur, group=group
        private bool ValideobjAD(PropertyValueCollection typesFiche, string typeatrouver)
        {
            bool resultat = false;
            // Every value is checked because an object carries several classes, a user having top,
            // person and user among them; the match ignores case, and an empty collection gives
            // false.
            foreach (object tyfi in typesFiche)
            {
                if (((string)tyfi).ToLower() == typeatrouver.ToLower()) { resultat = true; }
            }
            return resultat;
        }

        // Double les apostrophes d'une valeur placée entre apostrophes dans une commande PowerShell
        private static string Echappe(string valeur)
        {
            // Null passes through unchanged. Doubling keeps the value inside a PowerShell
            // single-quoted literal: l'atelier becomes l''atelier, which PowerShell reads back as
            // l'atelier.
            return valeur == null ? valeur : valeur.Replace("'", "''");
        }

        // Échappe les caractères spéciaux d'une valeur placée dans un filtre LDAP
        private static string EchapperFiltre(string valeur)
        {
            // Each of \ * ( ) and NUL becomes a backslash and two hex digits, so a group name such
            // as "Club (théâtre)" matches only that literal name and cannot end or widen the filter.
            return Regex.Replace(valeur, @"[\\*()\x00]", m => "\\" + ((int)m.Value[0]).ToString("x2"));
        }

        // Vérifie que la taille du quota est un nombre
        private static bool Quotavalide(string valquota)
        {
            // Accepts whole or dotted numbers such as 5 or 2.5 and rejects 5GB, -1 or 2,5, since
            // the value is pasted unquoted before GB; null is accepted.
            return valquota == null || Regex.IsMatch(valquota, @"^[0-9]+(\.[0-9]+)?$");
        }

        //Fait le dossier de dépôt par groupe renvois 0 si le dossier existe déjà -1 si une erreur 1 tout va bien
        public short Faitdepose(string nomgrp)
        {
            short bidon = 1;
            try
            {
                string strchemindossier = Chemindepo + "\\" + nomgrp;
                // An existing folder is left as it is, rules untouched, and the method returns 0.
                if (!Directory.Exists(strchemindossier))
                {
                    Directory.CreateDirectory(strchemindossier);
                    string nomduDC = Nomdomaine + "\\" + nomgrp;
                    DirectoryInfo dirInfoF = new DirectoryInfo(strchemindossier);
                    DirectorySecurity dirSecurityF;
                    dirSecurityF = dirInfoF.GetAccessControl();
                    // Read covers the folder and its subfolders; the write rule applies only to
                    // subfolders, not to the folder itself; the deny rule reaches files below, so
                    // members cannot append to or delete a file there.
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomduDC,
                            FileSystemRights.Read,
                            InheritanceFlags.ContainerInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomduDC,
                            FileSystemRights.WriteExtendedAttributes | FileSystemRights.WriteData | FileSystemRights.WriteAttributes,
                            InheritanceFlags.ContainerInherit,
                            PropagationFlags.InheritOnly,
                            AccessControlType.Allow));
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomduDC,
                            FileSystemRights.AppendData | FileSystemRights.Delete,
                            InheritanceFlags.ObjectInherit,
                            PropagationFlags.InheritOnly,
                            AccessControlType.Deny));
                    // The rules only take effect once written back to the folder.
                    dirInfoF.SetAccessControl(dirSecurityF);
                    bidon = 1;
                }
                else { bidon = 0; }
            }
            catch
            {
                // A failure after the folder was created still returns -1 and can leave the folder
                // without the group's rules.
                bidon = -1;
            }
            return bidon;

        }

        //Fait le dossier de travail pour un groupe 
        // nomtravgrp = le groupe de la classe , nomgroupe = nom du groupe, idnom groupe = ID du groupe 1..2..3..
        public short Creersoustravgrp(string nomtravgrp, string nomSousgroupe, string idnomgroupe)
        {
            short bidon = 1;
            try
            {
                // The parent folder is made once per class group; its read rule names the class
                // group with the _gp suffix, so 2A gives DOMAINE\2A_gp, and has no inheritance, so
                // it covers that folder alone.
                string strchemindossier = Cheminzonegroupe + "\\" + nomtravgrp;
                if (!Directory.Exists(strchemindossier))
                {
                    Directory.CreateDirectory(strchemindossier);
                    string nomduDCT = Nomdomaine + "\\" + nomtravgrp + "_gp";
                    DirectoryInfo dirInfoF = new DirectoryInfo(strchemindossier);
                    DirectorySecurity dirSecurityF;
                    dirSecurityF = dirInfoF.GetAccessControl();
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomduDCT,
                            FileSystemRights.Read,
                            InheritanceFlags.None,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                    dirInfoF.SetAccessControl(dirSecurityF);
                }
                // The result reflects only this subfolder: if it already exists the method returns
                // 0 even when the parent was just created.
                strchemindossier = Cheminzonegroupe + "\\" + nomtravgrp + "\\" + nomSousgroupe;
                if (!Directory.Exists(strchemindossier))
                {
                    Directory.CreateDirectory(strchemindossier);
                    // The account is the subgroup name followed by its ID, so subgroup 2A_G with
                    // ID 1 names DOMAINE\2A_G1.
                    string nomduDC = Nomdomaine + "\\" + nomSousgroupe + idnomgroupe;
                    DirectoryInfo dirInfoF = new DirectoryInfo(strchemindossier);
                    DirectorySecurity dirSecurityF;
                    dirSecurityF = dirInfoF.GetAccessControl();
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomduDC,
                            FileSystemRights.Modify,
                            InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                    // Deny Delete has no inheritance, so members can change files inside but
                    // cannot delete the subfolder itself.
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomduDC,
                            FileSystemRights.Delete,
                            InheritanceFlags.None,
                            PropagationFlags.None,
                            AccessControlType.Deny));
                    // Deny rules take precedence over the allow rule, so an en_eval member who
                    // also belongs to the subgroup loses all access to this folder and its
                    // contents.
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(Nomdomaine + "\\en_eval",
                            FileSystemRights.FullControl,
                            InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                            PropagationFlags.None,
                            AccessControlType.Deny));
                    dirInfoF.SetAccessControl(dirSecurityF);
                    bidon = 1;
                }
                else { bidon = 0; }
            }
            catch
            {
                bidon = -1;
            }
            return bidon;
        }

        //Fait le dossier d'énoncé par groupe domaine\nomgroupe 
        //renvois 0 si le dossier existe déjà -1 si une erreur 1 tout va bien
        public short Faitenonce(string nomgrp)
        {
            short bidon = 1;
            try
            {
                string strchemindossier = Cheminenon + "\\" + nomgrp;
                if (!Directory.Exists(strchemindossier))
                {
                    Directory.CreateDirectory(strchemindossier);
                    string nomduDC = Nomdomaine + "\\" + nomgrp;
                    DirectoryInfo dirInfoF = new DirectoryInfo(strchemindossier);
                    DirectorySecurity dirSecurityF;
                    dirSecurityF = dirInfoF.GetAccessControl();
                    // Members get read and execute on the folder, its subfolders and files, and no
                    // write rights.
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomduDC,
                            FileSystemRights.ReadAndExecute,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                    dirInfoF.SetAccessControl(dirSecurityF);
                    bidon = 1;
                }
                else { bidon = 0; }
            }
            catch
            {
                bidon = -1;
            }
            return bidon;
        }

        //Fait zone eleves renvois 0 si le dossier n'a pas été créé
        public short FaitZoneeleves(string nomgrp)
        {
            // COM shell object used to build the .lnk files.
            WshShell WShell = new WshShell();
            string[] proprecup = { "Description", "Member" };
            // No matching group returns 0 without touching the disk; an error from the search
            // itself is outside the try and reaches the caller.
            SearchResultCollection resultrech = RechercheAD("(&(objectClass=group)(sAMAccountNAme=" + EchapperFiltre(nomgrp) + "))", proprecup);
            if (resultrech.Count != 0)
            {
                try
                {
                    string strchemindossier = Cheminzoneeleves + "\\" + nomgrp;
                    // The folder is deleted and rebuilt on every call, so shortcuts of former
                    // members disappear.
                    if (Directory.Exists(strchemindossier)) { Directory.Delete(strchemindossier, true); }
                    Directory.CreateDirectory(strchemindossier);
                    foreach (SearchResult Fichegrp in resultrech)
                    {
                        // Member holds distinguished names; each is opened to read its classes and
                        // names, and members that are not users, such as nested groups, get no
                        // shortcut.
                        foreach (string memgrp in Fichegrp.Properties["Member"])
                        {
                            DirectoryEntry Dirobj = new DirectoryEntry(ldapchem + memgrp);
                            if (ValideobjAD(Dirobj.Properties["ObjectClass"], "user"))
                            {
                                // Named after the login, so member eleve1 gets eleve1.lnk, opening
                                // Explorer rooted at Cheminzonehome\eleve1.
                                string strpath = Path.Combine(strchemindossier, Dirobj.Properties["sAMAccountNAme"][0].ToString() + ".lnk");
                                IWshShortcut WsSh = (IWshShortcut)WShell.CreateShortcut(strpath);
                                WsSh.TargetPath = @"C:\windows\explorer.exe";
                                WsSh.IconLocation = @"C:\windows\explorer.exe, 1";
                                WsSh.Arguments = "/e, /root," + Cheminzonehome + "\\" + Dirobj.Properties["sAMAccountNAme"][0].ToString();
                                // A user with no surname or given name makes this indexing throw,
                                // ending the run with -1 and keeping the shortcuts made so far.
                                WsSh.Description = "zone documents de " + Dirobj.Properties["SN"][0].ToString() + " " + Dirobj.Properties["givenName"][0].ToString();
                                WsSh.Save();
                            }
                            Dirobj.Dispose();
                        }
                    }
                    return 1;
                }
                catch
                {
                    return -1;
                }
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Deletes every subfolder of Cheminzoneeleves with its content, while top-level files
        /// stay; the first failure returns false and leaves later folders in place.
        /// </summary>
        public bool VideZoneleves()
        {
            try
            {
                string[] direeleve = Directory.GetDirectories(Cheminzoneeleves, "*", SearchOption.TopDirectoryOnly);
                foreach (string ell in direeleve)
                {
                    Directory.Delete(ell, true);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        //Archive tous les dossiers d'énoncés et de dépôts dans un dossier archive du jour
        public short ArchivesEnonceDepose(ProgressBar progressarchive)
        {
            // Both archive folders are named archive- plus the current day, month and year; when
            // either already exists the method returns 0, so it runs once per day.
            string chemdestenoncearch = Cheminenon + "\\archive-" + DateTime.Now.ToString("dd-MM-yyyy");
            string chemdestdepotarch = Chemindepo + "\\archive-" + DateTime.Now.ToString("dd-MM-yyyy");
            try
            {
                if (!(Directory.Exists(chemdestenoncearch)) && !(Directory.Exists(chemdestdepotarch)))
                {
                    Directory.CreateDirectory(chemdestenoncearch);
                    Directory.CreateDirectory(chemdestdepotarch);
                    // Both archive roots get the same rules: grpProfs may read but is denied
                    // writing, appending and deleting, and grpEleves is denied everything, all
                    // inherited by the moved folders.
                    string nomdroitdudc = Nomdomaine + "\\" + grpProfs;
                    DirectoryInfo dirInfoF = new DirectoryInfo(chemdestenoncearch);
                    DirectorySecurity dirSecurityF;
                    dirSecurityF = dirInfoF.GetAccessControl();
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomdroitdudc,
                            FileSystemRights.ReadAndExecute,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomdroitdudc,
                                FileSystemRights.WriteExtendedAttributes | FileSystemRights.WriteData
                               | FileSystemRights.AppendData | FileSystemRights.WriteAttributes
                               | FileSystemRights.Delete,
                                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Deny));
                    nomdroitdudc = Nomdomaine + "\\" + grpEleves;
                    dirSecurityF.AddAccessRule(new FileSystemAccessRule(nomdroitdudc,
                            FileSystemRights.FullControl,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Deny));
                    dirInfoF.SetAccessControl(dirSecurityF);
                    DirectoryInfo dirInfo2F = new DirectoryInfo(chemdestdepotarch);
                    DirectorySecurity dirSecurity2F;
                    dirSecurity2F = dirInfo2F.GetAccessControl();
                    nomdroitdudc = Nomdomaine + "\\" + grpProfs;
                    dirSecurity2F.AddAccessRule(new FileSystemAccessRule(nomdroitdudc,
                            FileSystemRights.ReadAndExecute,
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Allow));
                    dirSecurity2F.AddAccessRule(new FileSystemAccessRule(nomdroitdudc,
                                FileSystemRights.WriteExtendedAttributes | FileSystemRights.WriteData
                                | FileSystemRights.AppendData | FileSystemRights.WriteAttributes
                                | FileSystemRights.Delete,
                                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                PropagationFlags.None,
                                AccessControlType.Deny));
                    nomdroitdudc = Nomdomaine + "\\" + grpEleves;
                    dirSecurity2F.AddAccessRule(new FileSystemAccessRule(nomdroitdudc,
                            FileSystemRights.FullControl,
                             InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                            PropagationFlags.None,
                            AccessControlType.Deny));


                    dirInfo2F.SetAccessControl(dirSecurity2F);
                    FileSecurity fsecuritenon = new System.Security.AccessControl.FileSecurity();
                    // Listed after the archive folders were created, so today's archive is
                    // included; archives are skipped by the name test below but still counted for
                    // the bar.
                    string[] direnon = Directory.GetDirectories(Cheminenon, "*", SearchOption.TopDirectoryOnly);
                    string[] diredepot = Directory.GetDirectories(Chemindepo, "*", SearchOption.TopDirectoryOnly);
                    // Each statement folder and each drop folder advances the bar by one step.
                    progressarchive.Invoke(new MethodInvoker(() => { progressarchive.Maximum = direnon.Length + diredepot.Length; }));
                    foreach (string dossenonce in direnon)
                    {
                        // The test looks at the whole path in lower case, so a root path
                        // containing archive would leave every folder in place.
                        if (!dossenonce.ToLower().Contains("archive"))
                        {
                            Directory.Move(dossenonce, chemdestenoncearch + "\\" + Path.GetFileName(dossenonce));
                            // The descriptor written has its protection flag off, marking the
                            // moved folder to inherit the archive root's rules.
                            fsecuritenon.SetAccessRuleProtection(false, false);
                            System.IO.File.SetAccessControl(chemdestenoncearch + "\\" + Path.GetFileName(dossenonce), fsecuritenon);
                        }
                        progressarchive.Invoke(new MethodInvoker(() => { progressarchive.PerformStep(); }));
                    }
                    foreach (string dossendepot in diredepot)
                    {
                        if (!dossendepot.ToLower().Contains("archive"))
                        {
                            Directory.Move(dossendepot, chemdestdepotarch + "\\" + Path.GetFileName(dossendepot));
                            fsecuritenon.SetAccessRuleProtection(false, false);
                            System.IO.File.SetAccessControl(chemdestdepotarch + "\\" + Path.GetFileName(dossendepot), fsecuritenon);
                        }
                        progressarchive.Invoke(new MethodInvoker(() => { progressarchive.PerformStep(); }));
                    }
                    return 1;
                }
                else { return 0; }
            }
            catch
            {
                // A failure midway returns -1 with some folders already moved.
                return -1;
            }
        }

        //Fixe le propriétaire des fichiers du dossier home de chaque membre du groupe
        public short FixeProprietaire(string nomgrp, ProgressBar progresproprio)
        {
            string[] proprecup = { "Description", "Member" };
            // No matching group returns 0; an error from the search itself is not caught here.
            SearchResultCollection resultrech = RechercheAD("(&(objectClass=group)(sAMAccountNAme=" + EchapperFiltre(nomgrp) + "))", proprecup);
            if (resultrech.Count != 0)
            {
                try
                {
                    FileSecurity securitefic = new System.Security.AccessControl.FileSecurity();
                    foreach (SearchResult Fichegrp in resultrech)
                    {
                        // The maximum counts all members, users or not, and each member advances
                        // the bar once after it is handled.
                        progresproprio.Invoke(new MethodInvoker(() => { progresproprio.Maximum = Fichegrp.Properties["Member"].Count; }));
                        foreach (string memgrp in Fichegrp.Properties["Member"])
                        {
                            DirectoryEntry Dirobj = new DirectoryEntry(ldapchem + memgrp);
                            if (ValideobjAD(Dirobj.Properties["ObjectClass"], "user"))
                            {
                                string cheminhome = Path.Combine(Cheminzonehome, Dirobj.Properties["sAMAccountNAme"][0].ToString());
                                // Lists files at every depth of the member's home; a missing home
                                // folder throws and ends the whole run with -1.
                                string[] fichiers = Directory.GetFiles(cheminhome, "*.*", SearchOption.AllDirectories);
                                foreach (string filename in fichiers)
                                {
                                    if (filename.ToLower() != cheminhome.ToLower())
                                    {
                                        // One FileSecurity is reused, its owner set to the current
                                        // member before each write, so writing it changes the
                                        // file's owner.
                                        securitefic.SetOwner(new NTAccount(Nomdomaine, Dirobj.Properties["sAMAccountNAme"][0].ToString()));
                                        System.IO.File.SetAccessControl(filename, securitefic);
                                    }
                                }
                            }
                            Dirobj.Dispose();
                            progresproprio.Invoke(new MethodInvoker(() => { progresproprio.PerformStep(); }));
                        }
                    }
                    return 1;
                }
                catch
                {
                    return -1;
                }
            }
            else
            {
                return 0;
            }
        }

        // Fixer un quota pour un dossier 
        public bool Reglequotadossier(string chemin, string serveur, string valquota, string modele)
        {
            try
            {
                Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = "powershell.exe";
                string ligneargument = "";
                // The value non removes the folder's quota without a prompt; any other value must
                // be a plain number of gigabytes.
                if (valquota == "non")
                { ligneargument = "-command Remove-FsrmQuota -Path '" + Echappe(chemin) + "' -Confirm:$false -cimsession '" + Echappe(serveur) + "'"; }
                else
                {
                    if (!Quotavalide(valquota)) { return false; }
                    // Two commands run in one session: the quota is created from the template,
                    // then its size is set, so a valquota of 10 gives -Size 10GB over the
                    // template's other settings.
                    ligneargument = "-command New-FsrmQuota -Path '" + Echappe(chemin) + "'  -Template '" + Echappe(modele) + "' -cimsession '" + Echappe(serveur) + "'; Set-FsrmQuota -Path '" + Echappe(chemin) + "'  -Size " + valquota + "GB -cimsession '" + Echappe(serveur) + "'";
                }
                p.StartInfo.Arguments = ligneargument;
                p.StartInfo.WorkingDirectory = @"C:\Windows\System32";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                // Output is read to its end before waiting, so a full output pipe cannot stall
                // PowerShell; the text itself is discarded.
                p.StandardOutput.ReadToEnd();
                // The timeoutprocess setting is in milliseconds; a missing setting converts to 0,
                // so the wait returns at once, and a value above 32767 throws and returns false.
                p.WaitForExit(Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["timeoutprocess"]));
                if (!p.HasExited)
                {
                    p.Kill();
                    p.Close();
                    return false;
                }
                p.Close();
                // True means only that PowerShell ended in time; its exit code and error text are
                // not examined.
                return true;
            }
            catch
            {
                return false;
            }
        }

        //Fixer un quota pour tous les membres du groupe 
        public bool Reglequota(string groupe, string valquota)
        {
            try
            {
                Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = "powershell.exe";
                // "non" removes each member's quota without asking for confirmation, as for a
                // single folder. Any other value sets the size of each member's quota.
                string reglage = "Remove-FsrmQuota -Path $dossier -Confirm:$false";
                if (valquota != "non")
                {
                    // The number is checked before being pasted unquoted into the command.
                    if (!Quotavalide(valquota)) { return false; }
                    // Only members that already have a quota can be changed by Set-FsrmQuota.
                    reglage = "Set-FsrmQuota -Path $dossier -Size " + valquota + "GB ";
                }
                // Each member's folder path is the local homes path plus the member's login.
                string ligneargument = "-command Foreach ($utilisateur in Get-ADGroupMember -Identity '" + Echappe(groupe) + "') {$dossier='" + Echappe(Cheminlocalhomes) + "\\'+$utilisateur.samaccountname ; " + reglage + " -cimsession '" + Echappe(serveurHomes) + "'}";
                // With Cheminlocalhomes D:\Homes and member eleve1, the chosen command runs on
                // D:\Homes\eleve1 through a CIM session on serveurHomes.
                p.StartInfo.Arguments = ligneargument;
                p.StartInfo.WorkingDirectory = @"C:\Windows\System32";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit(Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["timeoutprocess"]));
                if (!p.HasExited)
                {
                    p.Kill();
                    p.Close();
                    return false;
                }
                p.Close();
                // True reports only that the process ended within the timeout, not that every
                // member's quota changed.
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Lit le quota d'un dossier
        public string Lirequotadossier(string chemin, string serveur)
        {
            string sortresult;
            try
            {
                Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = "powershell.exe";
                // findstr keeps only output lines containing Size, which include the quota's size
                // line of the list output.
                string ligneargument = "-command Get-FsrmQuota -Path '"+ Echappe(chemin) + "'  -cimsession '" + Echappe(serveur) + "' | findstr 'Size'";
                p.StartInfo.Arguments = ligneargument;
                p.StartInfo.WorkingDirectory = @"C:\Windows\System32";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                StringReader sr = new StringReader(p.StandardOutput.ReadToEnd());
                string ligne;
                string purification = "no";
                while ((ligne = sr.ReadLine()) != null)
                {
                    // The match depends on the exact spacing of PowerShell's list layout; the text
                    // after the colon and its space is kept, and a later matching line replaces an
                    // earlier one.
                    if (ligne.Contains("Size            :"))
                    {
                        purification = ligne.Substring(ligne.IndexOf(":") + 2);
                        
                    }
                       
                }
                // The wait comes after all output was read; a process still running is killed, yet
                // the text already read is still used.
                p.WaitForExit(Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["timeoutprocess"]));
                if (!p.HasExited)
                {
                    p.Kill();
                }
                p.Close();
                if (purification == "no")
                {
                    // No size line means no quota was found or the command produced no such line.
                    sortresult = "pas de quota";
                } else
                {
                    // Size is in bytes and is parsed with the current culture. 10737418240 divides
                    // to 10 and prints 10 Go; exactly 1073741824 gives 1, which is not above 1, so
                    // it prints 1024 Mo.
                    double tailleenO = Convert.ToDouble(purification);
                    Console.WriteLine(tailleenO);
                    if ((tailleenO / 1024 / 1024 / 1024)>1)
                    {
                        sortresult = Convert.ToString(Math.Round(tailleenO / 1024 / 1024 / 1024, 2)) + " Go";
                    } else
                    {
                        sortresult = Convert.ToString(Math.Round(tailleenO / 1024 / 1024, 2)) + " Mo";
                    }
                }
            }
            catch
            {
                // Any exception, including a size that fails to parse, yields this text instead of
                // a size.
                sortresult = "erreur d'accés";
            }
            return sortresult;
        }

    }
}
