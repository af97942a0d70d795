/*
 * Learning package entity that adds a learning objective to the shared Entity base.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class LearningPackage : Entity
	{
		public string LearningObjective { get; set; }
	}
}
