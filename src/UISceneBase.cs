/*
 * Declares a scene-level UI base class that adds nothing to UIBase.
 */
using UnityEngine;

public class UISceneBase : UIBase {}
