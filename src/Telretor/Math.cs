/*
 * Unclamped lerp: Lerp(0, 10, 1.5) gives 15; Mathf.Lerp gives 10.
 */
namespace Telretor
{
    public static class Math
    {
        public static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }
    }
}
