/*
 * Declares a class with no fields or methods, only an empty constructor.
 */
using System.Web;

namespace EvmeNix
{
    public class AddPoll
    {
        public AddPoll()
        {
 
        }
    }
}
