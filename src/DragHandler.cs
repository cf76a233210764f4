using UnityEngine;

[DisallowMultipleComponent]
public class DragHandler : MonoBehaviour
{
    [SerializeField]
    private bool _boolTest;

    public bool BoolTest { get => _boolTest; private set => _boolTest = value; }

    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Moves this object to follow the pointer. This only works when screen pixels match the
    /// object's position space, such as in a screen-space overlay canvas.
    /// </summary>
    public void OnDrag()
    {
        transform.position = Input.mousePosition;
    }
}
