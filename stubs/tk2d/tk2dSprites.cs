// Stand-in for 2D Toolkit's sprites and text (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dSpriteCollectionData, tk2dSpriteDefinition, tk2dTextMesh, tk2dSystem): no art, a sprite records its colour and sprite name; only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

// There is no atlas: a collection is a list of names that grows as names are asked for; a name's id is its index.
[Serializable]
public class tk2dSpriteCollectionData
{
    // The collection of every sprite that was not given one.
    public static readonly tk2dSpriteCollectionData Placeholder = new tk2dSpriteCollectionData();

    public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

    public int GetSpriteIdByName(string name)
    {
        int id = spriteDefinitions.FindIndex(definition => definition.name == name);
        if (id >= 0)
            return id;
        spriteDefinitions.Add(new tk2dSpriteDefinition { name = name });
        return spriteDefinitions.Count - 1;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField]
    private Color _color = Color.white;

    [SerializeField]
    private Vector3 _scale = Vector3.one;

    [SerializeField]
    private int _spriteId;

    [SerializeField]
    private tk2dSpriteCollectionData collection;

    public Color color
    {
        get => _color;
        set => _color = value;
    }

    public Vector3 scale
    {
        get => _scale;
        set => _scale = value;
    }

    public int spriteId
    {
        get => _spriteId;
        set => _spriteId = value;
    }

    public tk2dSpriteCollectionData Collection => collection ?? tk2dSpriteCollectionData.Placeholder;

    // The definition shown; null for an id that no name was ever given.
    public tk2dSpriteDefinition CurrentSprite =>
        _spriteId >= 0 && _spriteId < Collection.spriteDefinitions.Count ? Collection.spriteDefinitions[_spriteId] : null;

    public void SetSprite(string spriteName)
    {
        _spriteId = Collection.GetSpriteIdByName(spriteName);
    }

    public void SetSprite(int newSpriteId)
    {
        _spriteId = newSpriteId;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField]
    private Vector2 _dimensions = new Vector2(100, 100);

    // Size in pixels.
    public Vector2 dimensions
    {
        get => _dimensions;
        set => _dimensions = value;
    }
}

// Its text is the text the screen shows.
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField]
    private string _text = "";

    [SerializeField]
    private Color _color = Color.white;

    public string text
    {
        get => _text;
        set => _text = value;
    }

    public Color color
    {
        get => _color;
        set => _color = value;
    }
}

public static class tk2dSystem
{
    // The asset platform ("1x", "2x") sprites would load from; printed as it is chosen.
    private static string _platform = "1x";
    public static string CurrentPlatform
    {
        get => _platform;
        set => System.Console.WriteLine("[tk2d] platform " + (_platform = value));
    }
}
