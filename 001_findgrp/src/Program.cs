/*
 * Lists the groups that a user account belongs to in the current Active Directory domain, given
 * the account's sAMAccountName as the only argument. Main checks that the RootDSE can be read,
 * then calls RechercheAD with a user filter whose value is escaped by EchapperFiltre. For each
 * match it binds to every distinguished name in memberof and prints that group's sAMAccountName.
 * The exit code is 2 when the directory cannot be read, 1 when the user was found and 0 when it
 * was not; the help text and a wrong argument count end normally.
 */
using System;
using System.Linq;
using System.Text;
using System.DirectoryServices;

namespace findgrp
{
    class Program
    {
        /// <summary>
        /// Reading a property from this entry binds to the directory, so Main reads one early to
        /// detect whether a domain is reachable.
        /// </summary>
        static DirectoryEntry racine = new DirectoryEntry("LDAP://RootDSE");
        static string Mondomainecourt = Environment.GetEnvironmentVariable("USERDOMAIN");

        static SearchResultCollection RechercheAD(string strfiltre, string[] Proprecup)
        {
            string DomaineAD = racine.Properties["defaultNamingContext"].Value.ToString();
            DirectoryEntry objetdomaine = new DirectoryEntry("LDAP://" + DomaineAD);
            DirectorySearcher objetchercheur = new DirectorySearcher(objetdomaine, strfiltre, Proprecup, System.DirectoryServices.SearchScope.Subtree);
            SearchResultCollection resultats = objetchercheur.FindAll();
            objetdomaine.Close();
            objetdomaine.Dispose();
            return resultats;
        }

        /// <summary>
        /// Replaces the LDAP filter metacharacters with backslash-hex escapes so the login is
        /// matched literally; "a*b" becomes "a\2ab".
        /// </summary>
        static string EchapperFiltre(string valeur)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in valeur)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        static void Main(string[] args)
        {
            if (args.Count() == 1)
            {
                if (args[0] != "/?")
                {
                    string Nomlogin;
                    SearchResultCollection MesUsers;
                    try
                    {
                        // The value is discarded: the read only forces the bind, and any exception
                        // becomes exit code 2.
                        racine.Properties["defaultNamingContext"].Value.ToString();
                    }
                    catch
                    {
                        Console.WriteLine("Active directory non trouvée sur le domaine " + Mondomainecourt);
                        System.Environment.Exit(2);
                    }
                    Nomlogin = args[0];
                    string[] proprecup = { "sn", "memberof" };
                    MesUsers = RechercheAD("(&(objectClass=user)(sAMAccountNAme=" + EchapperFiltre(Nomlogin) + "))", proprecup);
                    if (MesUsers.Count != 0)
                    {
                        foreach (SearchResult MonResult in MesUsers)
                        {
                            // memberof holds one distinguished name per group; when a user has
                            // none, nothing is printed and the exit code is still 1.
                            foreach (string group in MonResult.Properties["memberof"])
                            {
                                // Each group is bound by its DN, since memberof gives DNs rather
                                // than short names.
                                DirectoryEntry groupe = new DirectoryEntry("LDAP://" + group);
                                Console.WriteLine(groupe.Properties["sAMAccountNAme"][0].ToString());
                                groupe.Dispose();
                            }
                        }
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        Console.WriteLine("Utilisateur " + Nomlogin + " non trouvé dans le domaine " + Mondomainecourt);
                        System.Environment.Exit(0);
                    }
                }
                else
                {
                    Console.WriteLine("Fonction : liste les groupes globaux dans lequel est l'utilisateur");
                    Console.WriteLine("Syntaxe de la commande :");
                    Console.WriteLine("findgrp nomlogin");
                    Console.WriteLine("nomlogin est le SAMaccountName de l'utilisateur dans le domaine actuel");
                }
            }
            else
            {
                Console.WriteLine("Fonction : liste les groupes globaux dans lequel est l'utilisateur");
                Console.WriteLine("Syntaxe de la commande :");
                Console.WriteLine("findgrp nomlogin");
                Console.WriteLine("nomlogin est le SAMaccountName de l'utilisateur dans le domaine actuel");
            }
        }
    }
}
