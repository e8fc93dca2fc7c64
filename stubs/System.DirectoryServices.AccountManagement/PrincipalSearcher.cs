// Stand-in for the Windows directory service (System.DirectoryServices.AccountManagement): accounts
// are kept in one plain text file per domain.
using System.Collections.Generic;

namespace System.DirectoryServices.AccountManagement
{
    public class PrincipalSearcher : IDisposable
    {
        private readonly Principal queryFilter;

        public PrincipalSearcher(Principal queryFilter)
        {
            this.queryFilter = queryFilter;
        }

        /// <summary>
        /// Every stored account of the filter's domain, whatever the filter's properties say.
        /// </summary>
        public PrincipalSearchResult<Principal> FindAll()
        {
            List<Principal> found = new List<Principal>();
            foreach (Dictionary<string, string> attributes in AccountStore.Load(queryFilter.Context.StorePath))
            {
                found.Add(new UserPrincipal(queryFilter.Context, attributes));
            }
            return new PrincipalSearchResult<Principal>(found);
        }

        public void Dispose()
        {
        }
    }
}
