/*
 * Lists the keys of a user's saved workspace definitions by querying that user's UI settings
 * through the persistence service. Each user's list is kept in a per-instance cache keyed by user
 * id, so later calls reuse it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api.persistence;
using pelvario.persist;

namespace pelvario.ui.shell
{
    internal class PreloginWorkspaceEnumerator
    {
        PersistenceService _persist;
        /// <summary>
        /// Once a user's list is stored here, every later call for that user returns it without
        /// querying persistence again.
        /// </summary>
        Dictionary<uint, List<string>> _cache = new Dictionary<uint, List<string>>();
        public PreloginWorkspaceEnumerator(PersistenceService p)
        {
            _persist = p;
        }
        string sort_key(string name)
        {
            if (name.StartsWith("Where I left off on "))
                return "ÿ" + name;
            else return name;
        }
        public async Task<IEnumerable<string>> get_workspaces(briribex.UserTuple user)
        {
            if (!_cache.TryGetValue(user.id, out var retval))
            {
                // The settings object lives only for this query and is disposed once the awaited
                // query has finished.
                using(var svc = new UserUISettings(user.id, _persist, null))
                {
                    var results = await svc.query<WorkspaceDefinition>("workspace", ".*");
                    retval = results.Select(w=>w.key).ToList();
                    _cache[user.id] = retval;
                    return retval;
                }
            }
            return retval;
        }


    }
}
