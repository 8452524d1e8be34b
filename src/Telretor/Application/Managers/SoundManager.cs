namespace Telretor.Application.Managers
{
    public static class SoundManager
    {
        // The car's engine loop while driving; guides stop it.
        public static SoundName drivingSound = SoundName.Driving;
    }
}
