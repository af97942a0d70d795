/*
 * Category entity that adds a Summary text to the shared Entity base.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class Category : Entity
	{
		public string Summary { get; set; }
	}
}
