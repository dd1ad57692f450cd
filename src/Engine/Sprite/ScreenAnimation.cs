/*
 * Plays a list of AnimElement steps one after another: each Update advances only the first element
 * whose IsDone is false, moving a Button's rectangle or changing an AnimationObjectContainer's Pos
 * or Zoom by Speed times the frame's elapsed seconds. When no unfinished element remains,
 * IsAnimationComplete is set and OnAnimationComplete is raised. After that, Update does nothing
 * until Reset clears the flags. The animation writes straight into the Button or container each
 * element holds, and that object's own drawing reads the new values. Looping elements never set
 * IsDone, so a sequence that reaches one keeps running until Stop is called.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.Sprite
{
    public class ScreenAnimation
    {
		///
		///	VALUE:	Contain List of object to be animated
		public List<AnimElement> Elements = new List<AnimElement>();

        /// <summary>
        /// Raised from Update, with null event args, on the frame that finds every element done;
        /// Stop does not raise it.
        /// </summary>
        public event EventHandler OnAnimationComplete;

        public bool IsAnimationComplete { get; private set; }

        /// <summary>
        /// Update returns at once after this, leaving positions and zoom wherever they are. It is
        /// the only way to end a sequence that has reached a looping element.
        /// </summary>
        public void Stop()
        {
            IsAnimationComplete = true;
        }
		///
		///	FUNCTION:	Reset
		///	PURPOSE:	Reset the state of all animated objects
		public void Reset()
		{
            // Only the progress flags are cleared. Positions, Zoom values and IsReverse keep their
            // current values, so position elements resume from where their object now stands.
            // Non-looping zoom elements jump back to StartPos.X on their next first contact.
            for (var i = 0; i < this.Elements.Count; i++)
            {
                this.Elements[i].IsDone = false;
                this.Elements[i].IsFirstcontact = false;
            }

            this.IsAnimationComplete = false;
		}

        public void Update(GameTime gameTime)
        {
            if (this.IsAnimationComplete)
                return;

            // Steps are Speed in units per second times this frame's seconds, e.g. Speed 600 at
            // 0.016 s moves 9.6 units.
            var elapseTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Stays true only if the loop below finds no unfinished element.
            var tempIsAnimationComplete = true;
            for (var i = 0; i < this.Elements.Count; i++)
            {
                if (!this.Elements[i].IsDone)
                {
                    // A Button is moved through its integer rectangle. Only the three types below
                    // have a case, so a Button element with any other type is neither moved nor
                    // marked done.
                    if (this.Elements[i].Elemement is UI.Button)
                    {
                        var button = this.Elements[i].Elemement as UI.Button;

                        switch (this.Elements[i].AnimationType)
                        {
                            case enumAnimType.atLeftToRight:
                                // The end test runs before the step, so an overshoot is corrected
                                // on the next frame: X 105, EndPos.X 100 and a 9.6 step give 95.4,
                                // cast to 95, and the next Update sees 95 <= 100 and snaps to
                                // EndPos. For a Button this type moves X downward.
                                if (button.GetPosition().X <= Elements[i].EndPos.X)
                                {
                                    // UpdatePosition writes both axes, so the button also lands on
                                    // EndPos.Y.
                                    button.UpdatePosition((int)Elements[i].EndPos.X, (int)Elements[i].EndPos.Y);
                                    this.Elements[i].IsDone = true;
                                }
                                else
                                    button.UpdatePositionX((int)MathHelper.Clamp((button.GetPositionX() - (Elements[i].Speed * elapseTime)), -800, 800));
                                break;
                            case enumAnimType.atRightToLeft:
                                // X grows until it reaches EndPos.X. Each new value is clamped to
                                // -800..800 and cast to int, which drops any fraction.
                                if (button.GetPosition().X >= Elements[i].EndPos.X)
                                {
                                    button.UpdatePosition((int)Elements[i].EndPos.X, (int)Elements[i].EndPos.Y);
                                    this.Elements[i].IsDone = true;
                                }
                                else
                                    button.UpdatePositionX((int)MathHelper.Clamp((button.GetPositionX() + (Elements[i].Speed * elapseTime)), -800, 800));
                                break;
                            case enumAnimType.atBottomToTop:
                                // Y shrinks toward EndPos.Y, with the same check-then-step order
                                // and snap to both EndPos coordinates.
                                if (button.GetPosition().Y <= Elements[i].EndPos.Y)
                                {
                                    button.UpdatePosition((int)Elements[i].EndPos.X, (int)Elements[i].EndPos.Y);
                                    this.Elements[i].IsDone = true;
                                }
                                else
                                    button.UpdatePositionY((int)MathHelper.Clamp((button.GetPositionY() - (Elements[i].Speed * elapseTime)), -800, 800));
                                break;
                        }
                    }
                    else if (this.Elements[i].Elemement is AnimationObjectContainer)
                    {
                        var tmpContainer = this.Elements[i].Elemement as AnimationObjectContainer;

                        if (tmpContainer == null)
                            return;

                        switch (this.Elements[i].AnimationType)
                        {
                            // Containers keep a float Pos, and only the moving axis is snapped to
                            // EndPos. This type raises Y until it reaches EndPos.Y.
                            case enumAnimType.atTopToBottom:
                                if (tmpContainer.Pos.Y >= Elements[i].EndPos.Y)
                                {
                                    tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, Elements[i].EndPos.Y);
                                    this.Elements[i].IsDone = true;
                                }
                                else
                                    tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, (int)MathHelper.Clamp(tmpContainer.Pos.Y + (Elements[i].Speed * elapseTime), -800, 800));
                                break;
                            case enumAnimType.atBottomToTop:
                                // A looping element swings Y between StartPos.Y and EndPos.Y,
                                // flipping IsReverse at each end, and never sets IsDone. Its steps
                                // are not cast to int, unlike the one-way branch below.
                                if (Elements[i].IsLoop)
                                {
                                    if (Elements[i].IsReverse == false)
                                    {
                                        if (tmpContainer.Pos.Y <= Elements[i].EndPos.Y)
                                        {
                                            tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, Elements[i].EndPos.Y);
                                            this.Elements[i].IsReverse = true;
                                        }
                                        else
                                            tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, MathHelper.Clamp(tmpContainer.Pos.Y - (Elements[i].Speed * elapseTime), -800, 800));
                                    }
                                    else
                                    {
                                        // On the way back Y rises until it reaches StartPos.Y,
                                        // then the direction flips again.
                                        if (tmpContainer.Pos.Y >= Elements[i].StartPos.Y)
                                        {
                                            tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, Elements[i].StartPos.Y);
                                            this.Elements[i].IsReverse = false;
                                        }
                                        else
                                            tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, MathHelper.Clamp(tmpContainer.Pos.Y + (Elements[i].Speed * elapseTime), -800, 800));
                                    }
                                }
                                else
                                {
                                    if (tmpContainer.Pos.Y <= Elements[i].EndPos.Y)
                                    {
                                        tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, Elements[i].EndPos.Y);
                                        this.Elements[i].IsDone = true;
                                    }
                                    else
                                        tmpContainer.Pos = new Vector2(tmpContainer.Pos.X, (int)MathHelper.Clamp(tmpContainer.Pos.Y - (Elements[i].Speed * elapseTime), -800, 800));
                                }
                                break;
                            case enumAnimType.atLeftToRight:
                                // X rises until it reaches EndPos.X.
                                if (tmpContainer.Pos.X >= Elements[i].EndPos.X)
                                {
                                    tmpContainer.Pos = new Vector2(Elements[i].EndPos.X, tmpContainer.Pos.Y);
                                    this.Elements[i].IsDone = true;
                                }
                                else
                                    tmpContainer.Pos = new Vector2((int)MathHelper.Clamp(tmpContainer.Pos.X + (Elements[i].Speed * elapseTime), -800, 800), tmpContainer.Pos.Y);
                                break;
                            case enumAnimType.atRightToLeft:
                                // X falls until it reaches EndPos.X.
                                if (tmpContainer.Pos.X <= Elements[i].EndPos.X)
                                {
                                    tmpContainer.Pos = new Vector2(Elements[i].EndPos.X, tmpContainer.Pos.Y);
                                    this.Elements[i].IsDone = true;
                                }
                                else
                                    tmpContainer.Pos = new Vector2((int)MathHelper.Clamp(tmpContainer.Pos.X - (Elements[i].Speed * elapseTime), -800, 800), tmpContainer.Pos.Y);
                                break;
                            // Zoom cases take their scales from the X components: StartPos.X is
                            // the scale to start from or return to, EndPos.X the scale to stop at.
                            // Here the step comes before the test, so the snap happens in the same
                            // frame the limit is passed. Zoom is clamped to -200..200.
                            case enumAnimType.atZoomIn:
                                if (Elements[i].IsLoop)
                                {
                                    if (Elements[i].IsReverse == false)
                                    {
                                        tmpContainer.Zoom = MathHelper.Clamp(tmpContainer.Zoom - (Elements[i].Speed * elapseTime), -200, 200);

                                        if (tmpContainer.Zoom <= Elements[i].EndPos.X)
                                        {
                                            tmpContainer.Zoom = Elements[i].EndPos.X;
                                            this.Elements[i].IsReverse = true;
                                        }
                                    }
                                    else
                                    {
                                        tmpContainer.Zoom = MathHelper.Clamp(tmpContainer.Zoom + (Elements[i].Speed * elapseTime), -200, 200);

                                        if (tmpContainer.Zoom >= Elements[i].StartPos.X)
                                        {
                                            tmpContainer.Zoom = Elements[i].StartPos.X;
                                            this.Elements[i].IsReverse = false;
                                        }
                                    }

                                }
                                else
                                {
                                    // On the element's first processed frame Zoom is forced to
                                    // StartPos.X, so the shrink begins from that value whatever
                                    // the container held before. Reset clears IsFirstcontact so
                                    // this happens again.
                                    if (this.Elements[i].IsFirstcontact == false)
                                    {
                                        tmpContainer.Zoom = Elements[i].StartPos.X;
                                        this.Elements[i].IsFirstcontact = true;
                                    }
                                    tmpContainer.Zoom = MathHelper.Clamp(tmpContainer.Zoom - (Elements[i].Speed * elapseTime), -200, 200);

                                    if (tmpContainer.Zoom <= Elements[i].EndPos.X)
                                    {
                                        tmpContainer.Zoom = Elements[i].EndPos.X;
                                        this.Elements[i].IsDone = true;
                                    }
                                }
                                break;
                            case enumAnimType.atZoomOut:
                                // Same first-contact start, then Zoom grows until it reaches
                                // EndPos.X; StartPos.X 0.5, EndPos.X 1 and Speed 2 take about 0.25
                                // s, since 0.5 + 2 × 0.25 = 1.
                                if (this.Elements[i].IsFirstcontact == false)
                                {
                                    tmpContainer.Zoom = Elements[i].StartPos.X;
                                    this.Elements[i].IsFirstcontact = true;
                                }
                                tmpContainer.Zoom = MathHelper.Clamp(tmpContainer.Zoom + (Elements[i].Speed * elapseTime), -200, 200);

                                if (tmpContainer.Zoom >= Elements[i].EndPos.X)
                                {
                                    tmpContainer.Zoom = Elements[i].EndPos.X;
                                    this.Elements[i].IsDone = true;
                                }
                                break;
                        }
                    }

                    // Reached for the first unfinished element even if it finished this frame, so
                    // the break holds later elements back until the next Update. Completion is
                    // therefore reported one Update after the last element ends.
                    tempIsAnimationComplete = false;
                    break;
                }
            }
            IsAnimationComplete = tempIsAnimationComplete;

            // IsAnimationComplete is now true, so later Updates return early and the event fires
            // once until Reset.
            if (IsAnimationComplete && OnAnimationComplete != null)
            {
                OnAnimationComplete.Invoke(this, null);
            }
        }
    }
}
