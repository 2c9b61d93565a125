    using UnityEngine;
    using UnityEngine.InputSystem;
    using UnityEngine.InputSystem.Switch;
    using UnityEngine.InputSystem.UI;
    using UnityEngine.EventSystems;
    using UnityEngine.Rendering;

    #if UNITY_EDITOR
    using UnityEditor;
    #endif
    using UnityEngine.UI;

    [RequireComponent(typeof(PlayerInput))]
    public class MobileDisableAutoSwitchControls : MonoBehaviour
    {
    }
