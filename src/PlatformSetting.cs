/*
 * Quits the running application on request, as a lazily built singleton.
 */
using UnityEngine;

public class PlatformSetting : SingletonBase<PlatformSetting>
{
    public void ExitGame()
    {
        Application.Quit();
    }
}
