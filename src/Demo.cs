/*
 * Gives three inspector buttons, usable only in play mode, that each exercise one shared helper:
 * trimming a string after a character, drawing weighted random enemy tiers, and shaking the camera
 * through the GameController singleton. The serialized fields are inspector slots for common Unity
 * and TextMeshPro types, and the Awake, Start and Update hooks do nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class Demo : MonoBehaviour
{
    #region Fields ////
    [SerializeField] private bool _testBool = false;
    [SerializeField] private int _testInt = 0;
    [SerializeField] private float _testFloat = 0.0f;
    [SerializeField] private string _testString = null;
    [SerializeField] private Vector2 _testVector2 = Vector2.zero;
    [SerializeField] private Vector3 _testVector3 = Vector3.zero;
    [SerializeField] private GameObject _testGameObject = null;
    [SerializeField] private GameObject _testPrefab = null;
    [SerializeField] private Transform _testTransform = null;
    [SerializeField] private RectTransform _testRectTransform = null;
    [SerializeField] private Image _testImage = null;
    [SerializeField] private Button _testButton = null;
    [SerializeField] private ScrollRect _testScrollRect = null;
    [SerializeField] private Scrollbar _testScrollbar = null;
    [SerializeField] private Slider _testSlider = null;
    [SerializeField] private TextMeshProUGUI _testTextMeshProUGUI = null;
    #endregion ////

    private void Awake()
    {

    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// Odin's DisableInEditorMode greys out the button outside play mode, so the helper runs only
    /// while the scene is live.
    /// </summary>
    [Sirenix.OdinInspector.DisableInEditorMode]
    [Sirenix.OdinInspector.Button("First Demo Method")]
    public void FirstDemoMethod()
    {
        // Test String method
        string s = "demoooo";

        // Keeps the text up to and including the first "o", so "demo" is logged.
        s = StringExtension.RemoveEverythingAfterFirst(s, "o");
        Debug.Log(s);
    }

    [Sirenix.OdinInspector.DisableInEditorMode]
    [Sirenix.OdinInspector.Button("Second Demo Method")]
    public void SecondDemoMethod()
    {
        // Test random method
        float[] weights = new float[3] { 0.58f, 0.36f, 0.06f };

        for (int i = 0; i < 100; i++)
        {
            // Drawing a hundred times lets the log show the spread across tiers; an index outside
            // 0 to 2 would match no branch and log nothing.
            int value = RandomExtension.FitnessProportionateSelection(weights);

            if (value == 0)
            {
                Debug.Log("Weak Enemy");
            }
            else if (value == 1)
            {
                Debug.Log("Medium Enemy");
            }
            else if (value == 2)
            {
                Debug.Log("Hard Enemy");
            }
        }
    }

    [Sirenix.OdinInspector.DisableInEditorMode]
    [Sirenix.OdinInspector.Button("Third Demo Method")]
    public void ThirdDemoMethod()
    {
        // These four values go unchanged to ShakeCamera as amplitude, duration, vibrato and
        // randomness, so tuning the shake means editing them here.
        float amplitude = 0.3f;
        float duration = 0.25f;
        int vibrato = 15;
        float randomness = 90.0f;

        GameController.Instance.ShakeCamera(amplitude, duration, vibrato, randomness);
    }
}
