/*
 * Settings and state for one pool: the prefab, the container holding available objects, the
 * prewarm count, the growth flag, and every instance created.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class PoolData
{
    #region Environment

    public GameObject GameObjectPrefab;
    public Transform ContainerTransform;
    public Int32 Amount;
    public Boolean CanGrow = true;

    #endregion

    #region Item
    
    [ReadOnly]
    public List<GameObject> PooledGameObjectList = new List<GameObject>();

    #endregion
}
