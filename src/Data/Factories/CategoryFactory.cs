using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
	/// <summary>
	/// Maps a Sitefinity dynamic content item onto Category's own fields.
	/// </summary>
	public class CategoryFactory : EntityFactory<Category>, ICategoryFactory
	{
		/// <summary>
		/// Loads the fields specific to Category from the dynamic content wrapper into the model.
		/// </summary>
		/// <param name="entity">The entity containing the values that need to be loaded.</param>
		/// <param name="content">The dynamic content entity loaded from Sitefinity.</param>
		protected override void LoadFields(Category entity, IDynamicContentWrapper content)
		{
			// Read as Sitefinity's localized Lstring, then converted to string when assigned to
			// Summary.
			entity.Summary = content.GetValue<Telerik.Sitefinity.Model.Lstring>("Summary");
		}
	}
}
