/*
 * A test with an optional count of groups to use and a flag for random group order.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class Test : Entity
	{
		public int? NumberOfTestGroupsToUse { get; set; }
		public bool RandomTestGroupOrder { get; set; }
	}
}
