/*
 * Plain holder for a longitude and latitude pair, both doubles.
 */
namespace FyberPlugin
{
    public class Location
    {
        public Location()
        {

        }

        public double Long { get; set; }
        public double Lat { get; set; }
    }
}
