using System.Collections.Generic;
using UnityEngine;

// Sprites by atlas and name. The art is a blank placeholder: a sprite that carries the asked name.
public class AtlasManager : MonoSingletonBase<AtlasManager>
{
    private readonly Dictionary<string, Sprite> spriteDict = new Dictionary<string, Sprite>();

    public Sprite GetSprite(AtlasType atlasType, string spriteName)
    {
        string key = atlasType + "/" + spriteName;
        if (!spriteDict.TryGetValue(key, out Sprite sprite))
        {
            sprite = new Sprite(spriteName);
            spriteDict.Add(key, sprite);
        }
        return sprite;
    }
}
