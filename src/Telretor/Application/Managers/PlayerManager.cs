using Telretor.Entities;

namespace Telretor.Application.Managers
{
    public static class PlayerManager
    {
        // Set by the player's racer when it wakes.
        public static Player player;
    }
}
