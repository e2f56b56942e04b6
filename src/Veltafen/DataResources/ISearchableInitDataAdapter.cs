/*
 * Adapter contract that turns searchable objects into a list of init data.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
    public interface ISearchableInitDataAdapter
    {
        List<ISearchableInitData> GetInitDataList(ISearchable[] objects);
    }
}
