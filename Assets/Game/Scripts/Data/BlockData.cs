/*
 * Describes one block kind; GetRandomSprite returns a new Sprite named after the block with a
 * random variation index from 0 to Variations minus one.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Data.Types;
using UnityEngine;

[Serializable]
public class BlockData
{
    public int Id;
    public string Name;
    public bool IsVIP;
    public bool IsDecoration;
    public BlockSizeType Size;
    public int Variations = 1;

    public Sprite GetRandomSprite()
    {
        return new Sprite { name = $"{Name}_{UnityEngine.Random.Range(0, Variations)}" };
    }
}
