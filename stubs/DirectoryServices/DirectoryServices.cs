// Stand-in for Windows' System.DirectoryServices (ADSI), for Mono, with only the members that
// findgrp and GestRP Admin call. Paths are serverless as on Windows: "LDAP://RootDSE" is the root
// DSE, "LDAP://<DN>" the entry with that DN. The server is the one that LDAP_SERVER names
// (host[:port], default localhost:389), reached through Novell.Directory.Ldap.
using System.Collections.Generic;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    public enum SearchScope { Base, OneLevel, Subtree }

    public class DirectoryEntry : IDisposable
    {
        private PropertyCollection proprietes;

        public DirectoryEntry(string path)
        {
            Dn = path.Substring("LDAP://".Length);
            if (Dn.Equals("RootDSE", StringComparison.OrdinalIgnoreCase)) { Dn = ""; }
        }

        internal string Dn { get; private set; }

        // Lu au premier usage, comme ADSI : tous les attributs, opérationnels compris (memberOf).
        // Un serveur qui ne répond pas ou une entrée qui n'existe pas lève une exception.
        public PropertyCollection Properties
        {
            get
            {
                if (proprietes == null)
                {
                    proprietes = Annuaire.Chercher(Dn, SearchScope.Base, "(objectClass=*)", new[] { "*", "+" })[0];
                }
                return proprietes;
            }
        }

        public void Close() { }

        public void Dispose() { }
    }

    public class DirectorySearcher
    {
        private readonly DirectoryEntry racine;
        private readonly string filtre;
        private readonly string[] proprietes;
        private readonly SearchScope portee;

        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad, SearchScope scope)
        {
            racine = searchRoot;
            filtre = filter;
            proprietes = propertiesToLoad;
            portee = scope;
        }

        public SearchResultCollection FindAll()
        {
            SearchResultCollection resultats = new SearchResultCollection();
            foreach (PropertyCollection fiche in Annuaire.Chercher(racine.Dn, portee, filtre, proprietes))
            {
                resultats.Add(new SearchResult { Properties = fiche });
            }
            return resultats;
        }
    }

    public class SearchResultCollection : List<SearchResult> { }

    public class SearchResult
    {
        public PropertyCollection Properties { get; internal set; }
    }

    // Les noms de propriété valent quelle que soit leur casse ; une propriété absente de l'entrée
    // est une collection vide, comme sous Windows.
    public class PropertyCollection
    {
        private readonly Dictionary<string, PropertyValueCollection> valeurs =
            new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection trouve;
                return valeurs.TryGetValue(propertyName, out trouve) ? trouve : new PropertyValueCollection();
            }
        }

        internal void Ajouter(string nom, string[] valeursattribut)
        {
            PropertyValueCollection collection = new PropertyValueCollection();
            collection.AddRange(valeursattribut);
            valeurs[nom] = collection;
        }
    }

    public class PropertyValueCollection : List<object>
    {
        // Comme sous Windows : null sans valeur, la valeur seule, ou le tableau des valeurs.
        public object Value
        {
            get { return Count == 0 ? null : Count == 1 ? this[0] : ToArray(); }
        }
    }

    static class Annuaire
    {
        internal static List<PropertyCollection> Chercher(string baseDn, SearchScope portee, string filtre, string[] attributs)
        {
            string[] serveur = (Environment.GetEnvironmentVariable("LDAP_SERVER") ?? "localhost:389").Split(':');
            LdapConnection connexion = new LdapConnection();
            connexion.Connect(serveur[0], serveur.Length > 1 ? int.Parse(serveur[1]) : 389);
            try
            {
                List<PropertyCollection> fiches = new List<PropertyCollection>();
                LdapSearchResults resultats = connexion.Search(baseDn, (int)portee, filtre, attributs, false);
                while (resultats.hasMore())
                {
                    PropertyCollection fiche = new PropertyCollection();
                    foreach (LdapAttribute attribut in resultats.next().getAttributeSet())
                    {
                        fiche.Ajouter(attribut.Name, attribut.StringValueArray);
                    }
                    fiches.Add(fiche);
                }
                return fiches;
            }
            finally
            {
                connexion.Disconnect();
            }
        }
    }
}
