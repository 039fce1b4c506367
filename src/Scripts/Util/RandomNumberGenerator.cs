using System;

namespace Alsanor.RoadToGlory.Util
{
    public class RandomNumberGenerator : IRandomNumberGenerator
    {
        private readonly Random _random = new Random();

        public int Range(int inclusiveMin, int exclusiveMax)
        {
            return exclusiveMax <= inclusiveMin ? inclusiveMin : _random.Next(inclusiveMin, exclusiveMax);
        }
    }
}
