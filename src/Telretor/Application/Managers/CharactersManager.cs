using System.Collections.Generic;
using System.Linq;
using Telretor.Entities;

namespace Telretor.Application.Managers
{
    public static class CharactersManager
    {
        // The racers of the race (each registers itself), in place order after GetPlayerPosition.
        public static List<Character> characters = new List<Character>();

        /// <summary>
        /// Orders the racers by distance along the track, furthest first (ties keep their order),
        /// and returns the player's place, 1-based.
        /// </summary>
        public static int GetPlayerPosition()
        {
            characters = characters.OrderByDescending(c => c.GetPositionZ()).ToList();
            return characters.IndexOf(PlayerManager.player) + 1;
        }
    }
}
