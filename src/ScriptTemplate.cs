/*
 * Component with one Inspector-set flag behind a read-only public property; its lifecycle methods
 * and ExampleMethod have empty bodies.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class ScriptTemplate : MonoBehaviour
{
    #region SerializeField Variables
    [SerializeField] private bool _boolTest = false;
    #endregion

    #region Private Variables

    #endregion

    #region Public Variables
    /// <summary>
    /// Outside code reads the Inspector value; only this class can change it.
    /// </summary>
    public bool BoolTest { get { return _boolTest; } private set { _boolTest = value; } }
    #endregion

    #region Mono Behaviors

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

    #region Public Methods
    public void ExampleMethod()
    {

    }
    #endregion
}
