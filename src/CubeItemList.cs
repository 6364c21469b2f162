/*
 * Serializable holder for one floor's bricks, indexed per floor by CubePool.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CubeItemList
{
    public List<CubeItem> cubrItem = new List<CubeItem>();
}
