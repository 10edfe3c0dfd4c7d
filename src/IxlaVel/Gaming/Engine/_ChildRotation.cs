/*
 * A menu item that sits as a child of a SuperRidesMenu and reads its slot positions, degree steps,
 * active slot and scale settings. When its position, rounded to one decimal, matches the active
 * slot, each redraw shows the selected texture at SelectedScale, writes its name into the title
 * text and plays a sound once per arrival. Otherwise it shows the regular texture and scales by
 * distance. A tap release either posts Action, when the item is already selected, or asks the
 * parent to Rotate by its slot's degree step. PitPoint and Both items post when they rest
 * selected. Start registers the draw and reset callbacks and must read the parent before using
 * slot data.
 */
using System;
using System.Collections;
using UnityEngine;
using NotificationCentre=IxlaVel.Gaming.Engine.NotificationCentre;
using IxlaVel.Gaming.Engine;

public class ChildRotation : _ChildRotation
{
}

namespace IxlaVel.Gaming.Engine
{
    public abstract class _ChildRotation : MonoBehaviour
    {
        public string MenuName = string.Empty;
        public string OptionName = string.Empty;
        public string ImageName = string.Empty;
        /// <summary>
        /// Name of the notification this item posts.
        /// </summary>
        public string Action = string.Empty;
        public string InnerText = string.Empty;
        /// <summary>
        /// When true, the notification carries MenuEventArgs with OptionName and the execution
        /// type.
        /// </summary>
        public bool IsSendData;
        /// <summary>
        /// SelectionTap or Both act on a tap release; PitPoint or Both act when the item rests in
        /// the active slot.
        /// </summary>
        public MenuExecutation ExecutaionType;
        public Font MenuFont;

        private Camera camGUI;
        private Rect rectButton;
        private TextMesh titleText;
        private string textureName;
        private Texture textureRegular;
        private Texture textureSelected;
        /// <summary>
        /// Amount subtracted from SelectedScale to get the item's scale.
        /// </summary>
        private float scallFactor;
        private SuperRidesMenu parentData;
        private Vector3[] touchPositions;
        /// <summary>
        /// Copy of the parent's TouchPosition taken in Start.
        /// </summary>
        private int activeTouchPoistion;
        private int[] degreeSteps;
        private bool isDistBaseSize;
        /// <summary>
        /// True until the item enters the active slot; cleared after the selection sound, so the
        /// sound plays once per arrival. It also gates the PitPoint post.
        /// </summary>
        private bool isPlaySound = true;

        /// <summary>
        /// Distance from the active slot to the next slot, used as the distance at which an item
        /// reaches its smallest size.
        /// </summary>
        private float distOfTPosition;
        private float curDistOfTPosition;

        //------------------------------------------------------------------------------------------------
        protected virtual void Start()
        {
            //--DRAW RECT--
            GameEngine.DrawRects.Add(DrawRect);
            // Registers ResetRect with GameEngine.ResetRects alongside DrawRect.
            GameEngine.ResetRects.Add(ResetRect);

            //--NOTIFICATION OBSERVERS--
            NotificationCentre.Me.AddObserver(this, "GetNewTouchPosition");

            //--INIT--
            SetInnerText();
            camGUI = GameObject.FindWithTag("GUICamera").camera;
            // Must run before the lines below, which read parentData.
            GetNewTouchPosition();
            degreeSteps = parentData.DegreeSteps;
            activeTouchPoistion = parentData.TouchPosition;
            isDistBaseSize = parentData.IsDistBaseSize;

            // Requires the active slot not to be the last one, since it reads the next slot's
            // position.
            distOfTPosition = Vector2.Distance(touchPositions[activeTouchPoistion], touchPositions[activeTouchPoistion + 1]);
            titleText = GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>();

            //--TEXTURE--
            if (ImageName == string.Empty)
                textureName = "_Models/UI/" + MenuName.Replace(" ", string.Empty) + "/Textures/uiTex" + OptionName.Replace(" ", string.Empty);
            else
                textureName = "_Models/UI/" + MenuName.Replace(" ", string.Empty) + "/Textures/uiTex" + ImageName.Replace(" ", string.Empty);
            // Spaces are stripped from the names: MenuName "Main Menu" and OptionName "Free Ride"
            // give "_Models/UI/MainMenu/Textures/uiTexFreeRide", with "Selected" appended for this
            // texture.
            textureSelected = Resources.Load(textureName + "Selected") as Texture;
            textureRegular = (Texture)Resources.Load(textureName);
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void Update()
        {
            //--ONLY FOR GUI--
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // Every release inside the item plays sound 0, whether it selects the item or turns
            // the menu.
            if (rectButton.Contains(_IxlaVelInput.TouchUp))
            {
                _SFXController.AudioPlaySFX(0);
                // Positions are compared after rounding to one decimal, so small tween errors
                // still count as being in the slot.
                if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1) &&
                    Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1) &&
                    (ExecutaionType == MenuExecutation.SelectionTap || ExecutaionType == MenuExecutation.Both))
                {
                    if (IsSendData)
                        NotificationCentre.Me.PostNotification(new Notification(this, Action, new MenuEventArgs(OptionName, OptionName, MenuExecutation.SelectionTap)));
                    else
                        NotificationCentre.Me.PostNotification(new Notification(this, Action));
                }
                else
                {
                    // An item that is already in the active slot, here only because its type is
                    // PitPoint, skips every pass and turns nothing.
                    for (int i = 0; i < touchPositions.Length; i++)
                    {
                        if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1) &&
                            Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1))
                        {
                            continue;
                        }
                        else if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[i].x, 1) &&
                            Math.Round(transform.position.y, 1) == Math.Round(touchPositions[i].y, 1))
                        {
                            // Turns the parent by this slot's step: an item at slot 0 with active
                            // slot 2 and offset -15 sends 30.
                            transform.parent.gameObject.SendMessage("Rotate", (float)degreeSteps[i]);
                        }
                    }
                }
            }
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void OnBecameVisible()
        {
            StartCoroutine("DrawRect");
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void ResetRect()
        {
            // A zero-sized rect makes the item ignore taps until the next redraw.
            rectButton = new Rect(0, 0, 0, 0);
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void ScaleMenuItem()
        {
            // With SelectedScale 1.5, RegularScale 0.8 and a slot gap of 2, an item 1 away gets
            // 0.5 × 0.7 = 0.35, giving scale 1.15; at 2 or farther it gets 0.8.
            curDistOfTPosition = Vector2.Distance(touchPositions[activeTouchPoistion], transform.position);
            if (isDistBaseSize)
            {
                scallFactor = Mathf.Clamp01(curDistOfTPosition / distOfTPosition);
                scallFactor *= parentData.SelectedScale - parentData.RegularScale;
            }
            else
            {
                // Without distance-based sizing, every unselected item shows RegularScale.
                scallFactor = parentData.SelectedScale - parentData.RegularScale;
            }
            transform.localScale = new Vector3((parentData.SelectedScale - scallFactor),
                                               (parentData.SelectedScale - scallFactor),
                                                (parentData.SelectedScale - scallFactor));
        }
        //------------------------------------------------------------------------------------------------
        void DrawRect()
        {
            // Void wrapper, the form stored in GameEngine.DrawRects, that starts DrawRect1 as a
            // coroutine.
            StartCoroutine(DrawRect1());
        }
        //------------------------------------------------------------------------------------------------
        protected virtual IEnumerator DrawRect1()
        {
            // While the parent's x scale is 0.8 or less, the whole redraw is skipped, including
            // measuring the rect.
            if (transform.parent.localScale.x <= 0.8)
                yield break;

            MyDebug.Log("ChildRotation::DrawRect1 => " + gameObject.name + " TP: " + touchPositions[activeTouchPoistion] + "  GOP: " + transform.position);
            // Counts as selected only when no touch starts or ends this frame.
            if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1) &&
                Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1) &&
                !_IxlaVelInput.IsTouchDown && !_IxlaVelInput.IsTouchUp)
            {
                MyDebug.Log("ChildRotation::DrawRect1 => " + gameObject.name + "  123 TP: " + touchPositions[activeTouchPoistion] + "  GOP: " + transform.position);

                renderer.material.SetTexture("_MainTex", textureSelected);
                transform.localScale = new Vector3(parentData.SelectedScale, parentData.SelectedScale, parentData.SelectedScale);

                if (parentData.IsReplaceTitle)
                {
                    // Looks up the title again if the reference held from Start is null.
                    if (titleText == null)
                    {
                        titleText = GameObject.Find("UIBackGround/TitleLine/MenuText").GetComponent<TextMesh>();
                    }
                    titleText.text = OptionName.ToUpper();
                }

                if (isPlaySound)
                {
                    _SFXController.AudioPlaySFX(1);
                }
                yield return StartCoroutine(GameEngine.Wait(0));

                // Cleared after the wait, so this item's sound doesn't replay on later redraws
                // while it stays selected.
                isPlaySound = false;
            }
            else
            {
                renderer.material.SetTexture("_MainTex", textureRegular);

                //--SCALE THE MENU ITEM--
                ScaleMenuItem();
                isPlaySound = true;
            }

            // Measures the rect after the texture and scale changes above, so it matches the new
            // size.
            yield return new WaitForSeconds(0);
            //--GET RECT OF THE BUTTON--
            rectButton = GameEngine.GetBoundingRect(transform, camGUI);

            //--SEND NOTIFICATION DATA--
            switch (ExecutaionType)
            {
                // PitPoint falls through to Both; on any pass that took the selected branch,
                // isPlaySound is already false, so a resting item posts on each such redraw.
                case MenuExecutation.PitPoint:
                case MenuExecutation.Both:
                    if (Math.Round(transform.position.x, 1) == Math.Round(touchPositions[activeTouchPoistion].x, 1)
                        && Math.Round(transform.position.y, 1) == Math.Round(touchPositions[activeTouchPoistion].y, 1)
                        && !_IxlaVelInput.IsTouchPressed && !_IxlaVelInput.IsTouchDown && !_IxlaVelInput.IsTouchUp && !isPlaySound)
                    {
                        if (IsSendData)
                            NotificationCentre.Me.PostNotification(new Notification(this, Action, new MenuEventArgs(OptionName, OptionName, MenuExecutation.PitPoint)));
                        else
                            NotificationCentre.Me.PostNotification(new Notification(this, Action));
                    }
                    break;
            }
        }
        //------------------------------------------------------------------------------------------------
        protected virtual void GetNewTouchPosition()
        {
            // Holds the parent's array itself, not a copy, so later refills by the parent show
            // here.
            parentData = transform.parent.GetComponent<SuperRidesMenu>();
            touchPositions = parentData.TouchPositions;
        }
        //------------------------------------------------------------------------------------------------
        public void SetInnerText()
        {
            // An empty InnerText leaves the child text mesh untouched. Otherwise the item needs a
            // child TextMesh and at least two MeshRenderers in its children, the second taking the
            // font's material.
            if (InnerText != string.Empty)
            {
                GetComponentInChildren<TextMesh>().text = InnerText;
                GetComponentInChildren<TextMesh>().font = MenuFont;
                GetComponentsInChildren<MeshRenderer>()[1].material = MenuFont.material;
            }
        }
        //------------------------------------------------------------------------------------------------
    }
}
