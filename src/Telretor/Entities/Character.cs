using Telretor.Application.Managers;

namespace Telretor.Entities
{
    /// <summary>
    /// A racer, the player or a bot. It is listed in CharactersManager.characters from Awake until
    /// it is destroyed; its place comes from how far along the track (z) it is.
    /// </summary>
    public class Character : Node
    {
        public string aiName;

        protected virtual void Awake()
        {
            CharactersManager.characters.Add(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            CharactersManager.characters.Remove(this);
        }
    }
}
