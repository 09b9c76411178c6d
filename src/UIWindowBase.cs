/*
 * Declares a window-level UI base class, used by the daily-reward panel.
 */
using UnityEngine;

public class UIWindowBase : UIBase {}
