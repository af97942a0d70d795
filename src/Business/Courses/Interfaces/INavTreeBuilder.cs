/*
 * Turns a course wrapper into a navigation tree rooted at one NavTreeItem.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface INavTreeBuilder
  {
    NavTreeItem GetNavTree(ILifecycleCourse course);
  }
}
