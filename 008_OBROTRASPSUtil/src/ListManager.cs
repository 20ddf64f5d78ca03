/*
 * Declares an internal ListManager class with only an empty constructor.
 */
namespace OBROTRA.SPSUtil
{
  class ListManager
  {
    public ListManager()
    {

    }


  }

}
