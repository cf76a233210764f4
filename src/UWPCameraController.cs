/*
 * Component on a camera object that keeps Inspector references to a set of UI rects and to a main,
 * left, right, top and bottom background rect; its lifecycle methods have empty bodies.
 */
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Camera))]
public class UWPCameraController : MonoBehaviour
{
    #region Private Variables
    [SerializeField] private RectTransform[] _uiRectTransformArray;
    [SerializeField] private RectTransform _backgroundRectTransform;
    [SerializeField] private RectTransform _leftBackgroundRectTransform;
    [SerializeField] private RectTransform _rightBackgroundRectTransform;
    [SerializeField] private RectTransform _topBackgroundRectTransform;
    [SerializeField] private RectTransform _bottomBackgroundRectTransform;
    #endregion

    #region Common Methods

    private void Awake()
    {

    }

    private void Start()
    {
		
	}

	private void Update()
	{
		
	}

	#endregion
}
