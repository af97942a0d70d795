/*
 * Category storage that adds a title search returning a list of matches.
 */
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICategoryRepository : IRepository<Category>
  {
    IList<Category> FindByTitle(string title);
  }
}
