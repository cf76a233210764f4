/*
 * Keeps pools of inactive prefab instances keyed by PoolType and uses the text pool for floating
 * labels placed over world positions. Awake fills each pool. An object counts as available while
 * it is a child of its pool's container, so handing one out means reparenting it elsewhere, and
 * returning it means reparenting it back and deactivating it. DisplayText draws from the pool and
 * starts the label's animation, and ReturnAllPooledObjects stops and reclaims every active
 * instance.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class PoolController : SerializedMonoBehaviour
{
    #region Serialized Field

    [SerializeField]
    private RectTransform _uiCanvasRectTransform;

    [SerializeField]
    public Dictionary<PoolType, PoolData> PoolDictionary;

    #endregion

    #region Nested type

    public enum PoolType
    {
        Text
    }

    #endregion

    #region Environment

    public static PoolController Instance;

    #endregion

    #region MonoBehaviour Message

    private void Awake()
    {
        // Only the first instance becomes the persistent singleton; later copies destroy
        // themselves and return before building pools, so each pool is filled once.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        Array poolTypeArray = Enum.GetValues(typeof(PoolType));

        for (Int32 j = 0; j < poolTypeArray.Length; j++)
        {
            // PoolDictionary needs an entry for every PoolType value, or the indexer throws
            // KeyNotFoundException.
            PoolData poolData = PoolDictionary[(PoolType) poolTypeArray.GetValue(j)];

            for (Int32 i = 0; i < poolData.Amount; i++)
            {
                GameObject newPooledGameObject = Instantiate(poolData.GameObjectPrefab);

                // Parenting the new instance under the container is what marks it as available to
                // GetPooledObject.
                newPooledGameObject.transform.SetParent(poolData.ContainerTransform);

                newPooledGameObject.SetActive(false);
                poolData.PooledGameObjectList.Add(newPooledGameObject);
            }
        }
    }

    private void Start()
    {
    }

    #endregion

    #region PoolMethod

    public GameObject GetPooledObject(PoolType poolType)
    {
        PoolData poolData = PoolDictionary[poolType];

        // The first child is returned without being detached, so the caller must reparent it
        // before the next request, or the same object comes back.
        if (poolData.ContainerTransform.childCount > 0)
        {
            return poolData.ContainerTransform.GetChild(0).gameObject;
        }

        // When the container is empty, a fresh instance is made if growth is allowed and tracked
        // in the list so the bulk return can reclaim it; otherwise null is returned.
        if (poolData.CanGrow)
        {
            GameObject returnGameObject = Instantiate(poolData.GameObjectPrefab);
            returnGameObject.SetActive(false);

            poolData.PooledGameObjectList.Add(returnGameObject);

            return returnGameObject;
        }

        return null;
    }

    public void ReturnPooledObject(PoolType poolType, GameObject pooledGameObject)
    {
        PoolData poolData = PoolDictionary[poolType];

        pooledGameObject.transform.SetParent(poolData.ContainerTransform);
        pooledGameObject.SetActive(false);
    }

    public void DisplayText(String textContent, Int32 textSize, Color textColor, Transform parentTransform, Vector2 targetPosition, UITextMiscAnimateAndPool.AnimationType animationType)
    {
        GameObject displayObject = GetPooledObject(PoolType.Text);

        RectTransform displayRectTransform = displayObject.GetComponent<RectTransform>();
        displayRectTransform.localScale = new Vector3(1f, 1f, 1f);

        TextMeshProUGUI displayText = displayObject.GetComponent<TextMeshProUGUI>();
        displayText.text = textContent;
        displayText.fontSize = textSize;
        displayText.alpha = 1f;
        displayText.color = textColor;

        displayObject.SetActive(true);
        // Passing false for worldPositionStays keeps the unit local scale set above instead of
        // adjusting it to the new parent.
        displayRectTransform.SetParent(parentTransform, false);

        // The world point becomes viewport coordinates, 0 to 1 across the screen, and then an
        // offset from the canvas centre. Example: viewport (0.75, 0.5) on a 1080 by 1920 canvas
        // gives x = 0.75 × 1080 − 540 = 270 and y = 0.5 × 1920 − 960 = 0.
        Vector2 viewportPosition = Camera.main.WorldToViewportPoint(targetPosition);

        Vector2 proportionalPosition = new Vector2(viewportPosition.x * _uiCanvasRectTransform.sizeDelta.x - _uiCanvasRectTransform.sizeDelta.x * 0.5f, viewportPosition.y * _uiCanvasRectTransform.sizeDelta.y - _uiCanvasRectTransform.sizeDelta.y * 0.5f);

        displayRectTransform.anchoredPosition = proportionalPosition;

        UITextMiscAnimateAndPool textMiscAnimateAndPool = displayObject.GetComponent<UITextMiscAnimateAndPool>();
        textMiscAnimateAndPool.StartAnimationAndPool(animationType);
    }

    public void ReturnAllPooledObjects(PoolType poolType)
    {
        PoolData poolData = PoolDictionary[poolType];

        for (Int32 i = 0; i < poolData.PooledGameObjectList.Count; i++)
        {
            // Active instances are the ones handed out; text instances have their animation
            // stopped before they go back to the container.
            if (poolData.PooledGameObjectList[i].activeInHierarchy)
            {
                switch (poolType)
                {
                    case PoolType.Text:
                        {
                            UITextMiscAnimateAndPool textMiscAnimateAndPool = poolData.PooledGameObjectList[i].GetComponent<UITextMiscAnimateAndPool>();
                            textMiscAnimateAndPool.StopAnimation();
                        }
                        break;
                }

                ReturnPooledObject(poolType, poolData.PooledGameObjectList[i]);
            }
        }
    }

    /// <summary>
    /// Button exposes this overload in the Odin inspector, and it reclaims every pool in turn.
    /// </summary>
    [Button("Return All Pooled Objects")]
    public void ReturnAllPooledObjects()
    {
        Array poolTypeArray = Enum.GetValues(typeof(PoolType));

        for (Int32 i = 0; i < poolTypeArray.Length; i++)
        {
            ReturnAllPooledObjects((PoolType) poolTypeArray.GetValue(i));
        }
    }

    #endregion
}
