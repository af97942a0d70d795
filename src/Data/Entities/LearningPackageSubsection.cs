/*
 * A learning package subsection with content, order, an optional count of practice test groups to
 * use and a flag to randomise them.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class LearningPackageSubsection : Entity
	{
		public string Content { get; set; }
		public int Order { get; set; }
		public int? PracticeTestGroupsToUse { get; set; }
		public bool RandomOrderForPracticeTestGroups { get; set; }
	}
}
