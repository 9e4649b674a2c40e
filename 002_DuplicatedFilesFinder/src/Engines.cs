/*
 * Declares an empty Engines class with only a parameterless constructor.
 */
namespace DuplicatedFilesFinder
{
    class Engines
    {
        public Engines()
        {
           
        }
    }
}
