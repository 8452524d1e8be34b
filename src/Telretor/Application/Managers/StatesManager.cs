namespace Telretor.Application.Managers
{
    public static class StatesManager
    {
        public enum State
        {
            Game,
            Menu
        }

        // Game while the race runs; the HUD updates only then.
        public static State currentState { get; set; } = State.Menu;
    }
}
