/*
 * Draws a four-window demo interface with a custom GUISkin, in which each window fades in or out
 * and two of them carry a decorative skull frame. Main fills the window table, Update advances
 * every window's fade and the loading animation's frame and percentage, and OnGUI draws each
 * window through DoWindow, which hands its contents to one of DoWindow0 to DoWindow3. Those build
 * their contents from the shared Do helpers, which look up named skin styles and draw text twice
 * for a drop shadow. The Windows array and the input fields carry state between passes, and each
 * control's returned value is written back to them.
 */
using UnityEngine;
using System;

[Serializable]
public class NightmareScript : MonoBehaviour
{
    public GUISkin NightmareSkin; // GUISkin     

    /// <summary>
    /// Drawn framed in the first window, and only when assigned.
    /// </summary>
    public Texture2D Image1;

    /// <summary>
    /// Sprite sheet laid out in a grid of LoadingAnimation1TileX by LoadingAnimation1TileY tiles;
    /// the animation and its readout are skipped while it is null.
    /// </summary>
    public Texture2D LoadingAnimation1;

    /// <summary>
    /// Grid size of the sprite sheet; their product, 23 here, is the frame count, and the shown
    /// percentage is the frame index over that count.
    /// </summary>
    int LoadingAnimation1TileX = 23;
    int LoadingAnimation1TileY = 1;
    /// <summary>
    /// Frames per second; window 2's vertical slider keeps it between 20 and 40.
    /// </summary>
    float LoadingAnimation1FPS = 30.0f;
    /// <summary>
    /// Update only advances the animation while this is set.
    /// </summary>
    bool LoadingAnimation1Start = true;

    /// <summary>
    /// One entry per window, indexed by the window ID passed to GUI.Window, holding its rect, fade
    /// values, speed, start delay and skull flags.
    /// </summary>
    NMWindowInfo[] Windows = new NMWindowInfo[4];

    /// <summary>
    /// Text inputs live in fields because GUI.TextField returns the edited string each pass, and it
    /// must be stored to persist.
    /// </summary>
    string textFieldStr = "Click to edit this text input field";
    string textAreaStr = "FSuspendisse potenti. Cras eleifend nisi sit amet molestie pellentesque. Fusce vehicula eros neque, a suscipit tortor tristique id. Nam ullamcorper luctus tempus. Sed posuere volutpat dolor. Nunc nibh lacus, congue eu scelerisque non, euismod non libero. ";
    
    /// <summary>
    /// Index of the chosen radio row in the second window; ToggleList clamps it to the item range.
    /// </summary>
    int radioSelected = 0;

    /// <summary>
    /// Scroll offset of the third window's scroll view, written back from DoScrollView each pass.
    /// </summary>
    Vector2 scrollPosition = Vector2.zero;
    string scrollViewText = "Fusce ac justo ornare, tempor purus eu, sagittis diam. Donec eu erat eget odio ullamcorper iaculis. Proin placerat tincidunt velit, id pharetra dolor tempor vitae.Donec eu erat eget odio ullamcorper iaculis. Fusce ac justo ornare, tempor purus eu, sagittis diam. Donec eu erat eget odio ullamcorper iaculis. Fusce ac justo ornare, tempor purus eu, sagittis diam. Donec eu erat eget odio ullamcorper iaculis. Proin placerat tincidunt velit, id pharetra dolor tempor vitae.Donec eu erat eget odio ullamcorper iaculis.";

    string textFieldStr1 = "Click to edit this text input field";

    /// <summary>
    /// State of the login window's toggle.
    /// </summary>
    bool rememberme;

    string textFieldStr2 = "Please enter username";

    string textFieldStr3 = "Please enter password";

    /// <summary>
    /// Sub-rectangle of the sprite sheet for the current frame, in 0 to 1 texture coordinates;
    /// Update writes it and DoAnimation1 reads it. The starting size already matches one tile of a
    /// 23 by 1 sheet.
    /// </summary>
    Vector2 LoadingAnimation1TexOffset = Vector2.zero;
    Vector2 LoadingAnimation1TexSize = new Vector2(1.0f/23,1.0f/1);
    /// <summary>
    /// Rounded percentage shown over the animation; it changes no more often than every
    /// LoadingAnimation1PercentageUpdateTime seconds, which window 2's horizontal slider keeps
    /// between 0 and 0.2.
    /// </summary>
    float LoadingAnimation1Percentage = 0;
    float LoadingAnimation1PercentageUpdateTime = 0.1f;
    float LoadingAnimation1NextPercentageUpdateTime = 0;

    /// <summary>
    /// Wraps an Action so it can be passed as a Boo.Lang.ICallable; Call expects args[0] to be a
    /// Vector2 and args[1] a Rect, the order DoScrollView passes them in, and any other order would
    /// fail the casts.
    /// </summary>
    private class ScrollViewCallback : Boo.Lang.ICallable
    {
        private readonly Action<Vector2, Rect> callback;

        public ScrollViewCallback(Action<Vector2, Rect> callback)
        {
            this.callback = callback;
        }

        public object Call(object[] args)
        {
            callback((Vector2)args[0], (Rect)args[1]);
            return null;
        }
    }

    /// <summary>
    /// The skin must be set before the windows are drawn so their styles come from it, and each
    /// window is redrawn on every pass because immediate-mode controls exist only while they are
    /// drawn.
    /// </summary>
    public virtual void OnGUI()
    {
        // NORMAL OnGUI function ...                
        GUI.skin      =  NightmareSkin;           // Set the active GUI Skin.
        DoWindow(0,new GUI.WindowFunction(DoWindow0));        
        DoWindow(1,new GUI.WindowFunction(DoWindow1));
        DoWindow(2,new GUI.WindowFunction(DoWindow2));
        DoWindow(3,new GUI.WindowFunction(DoWindow3));
        
        GUI.BeginGroup(new Rect(0, 0, 100, 100)); 
            // End the group we started above. This is very important to remember! 
        GUI.EndGroup(); 
    }

    /// <summary>
    /// Main window: its toggles write straight into the Show flags of windows 3, 1 and 2, which
    /// Update then fades in or out; this window has no toggle for itself.
    /// </summary>
    public virtual void DoWindow0 (int windowID) 
    {        
        // Contents use UIAlpha rather than the Alpha that DoWindow gave the frame, so on fade-out
        // the contents vanish ahead of the frame.
        float Alpha = Windows[windowID].UIAlpha;
        Color Col = GUI.color; Col.a   = Alpha; GUI.color = Col;

        DoFrameSkull(windowID);

        DoWindowTitle(windowID,"WINDOW TITLE");

        DoTextStyle1(new Rect(66,147,332,86),"Pellentesque consectetur purus id dui convallis, in aliquet elit bibendum. Integer at lacus vel nibh suscipit tempor nec eget turpis. Suspendisse eu ante velit. Curabitur nec feugiat sem.");
                
        if( Image1 !=  null ) DoImage(new Vector2(47,223), Image1);

        DoSeparator(new Vector2(57,368));

        Windows[3].Show = DoToggle(new Vector2(67,409), Windows[3].Show,"Display the login window?");
        Windows[1].Show = DoToggle(new Vector2(67,446), Windows[1].Show,"Display the second window?");
        Windows[2].Show = DoToggle(new Vector2(67,486), Windows[2].Show,"Display the thrid window?");

        DoSeparator(new Vector2(57,523));

        DoTextStyle2(new Rect(66,567,326,100),"Aliquam semper facilisis tellus sit amet tincidunt. Phasellus eu sodales leo, quis porta nisl. Vivamus imperdiet rhoncus odio, eget vestibulum ligula dictum at.");
        
        // A drag rect far larger than the window makes all of it a handle for dragging.
        GUI.DragWindow(new Rect(0,0,10000,10000));
    }

    /// <summary>
    /// Second window: a button, a text container group, a text field and a three-item radio list.
    /// </summary>
    public virtual void DoWindow1 (int windowID) 
    {
        float Alpha = Windows[windowID].UIAlpha;
        Color Col = GUI.color; Col.a   = Alpha; GUI.color = Col;

        DoWindowTitle(windowID,"SECOND WINDOW");

        DoButton(new Rect(105,126,245,87),"BUTTON");

        // Controls inside the group use coordinates relative to its corner at (62,233).
        GUI.BeginGroup(new Rect(62,233,338,187),new GUIStyle("textContainer")); 
        
            DoTextContainerTitle(new Rect(24,19,293,20),"Text Container");

            DoTextContainerText(new Rect(24,53,299,71),"Duis commodo sagittis magna ut imperdiet. Sed sit amet elit justo. Ut non diam in diam pharetra sagittis in interdum elit. Morbi ultricies est vitae ipsum placerat pellentesque non sed lorem. Duis sagittis eu quam id vestibulum.");

        GUI.EndGroup();

        textFieldStr = GUI.TextField(
                    new Rect(62,441,339,58),
                    textFieldStr);
                        
        // Rebuilt each pass; ToggleList returns the chosen index, which is stored back into
        // radioSelected.
        string[] Array = new string[3];
        Array[0] = "Semper facilisis tellus ?";
        Array[1] = "Phasellus eu sodales leo!";
        Array[2] = "Aliquam semper facilisis tellus...";
        
        radioSelected = ToggleList(new Rect(69,522,324,105), radioSelected, Array);            
        
        GUI.DragWindow(new Rect(0,0,10000,10000));
    }

    /// <summary>
    /// Third window: a scroll view, the two sliders that tune the loading animation, the animation
    /// itself and a labelled text field.
    /// </summary>
    public virtual void DoWindow2 (int windowID) 
    {
        float Alpha = Windows[windowID].UIAlpha;
        Color Col = GUI.color; Col.a   = Alpha; GUI.color = Col;


        DoFrameSkull(windowID);

        DoWindowTitle(windowID,"THIRD WINDOW");
                
        // DoScrollView returns the scrolled position, which must be stored or the view snaps back
        // each pass; ScrollView0 draws the contents inside it.
        scrollPosition = DoScrollView(new Rect(62,154,338,187), new Rect(0,0,380,240), scrollPosition, new ScrollViewCallback(ScrollView0)); 

        LoadingAnimation1PercentageUpdateTime = GUI.HorizontalSlider(new Rect(67,361,331,10), LoadingAnimation1PercentageUpdateTime, 0.0f, 0.20f);

        LoadingAnimation1FPS = GUI.VerticalSlider(new Rect(67,400,10,164), LoadingAnimation1FPS, 20.0f, 40.0f);

        if( LoadingAnimation1 !=  null )  DoAnimation1(new Vector2(153,404));  

        DoLabel(new Rect(190,581,77,19),"Text Label");

        textFieldStr1 = GUI.TextField(
            new Rect(62,599,339,58),
                    textFieldStr1);

        GUI.DragWindow(new Rect(0,0,10000,10000));
    }

    /// <summary>
    /// Drawn inside the scroll view, so (0,0) is the top-left of the 380 by 240 content area rather
    /// than of the window.
    /// </summary>
    public virtual void  ScrollView0 (Vector2 position, Rect contentRect)
    {
        DoTextStyle2(new Rect(0,0,contentRect.width,contentRect.height), scrollViewText, TextAnchor.UpperLeft);
    }

    /// <summary>
    /// Login window: two labelled text fields, a remember toggle and a button.
    /// </summary>
    public virtual void DoWindow3 (int windowID) 
    { 
        float Alpha = Windows[windowID].UIAlpha;
        Color Col = GUI.color; Col.a   = Alpha; GUI.color = Col;

        DoLabel(new Rect(152,58,77,19),"Username");

        textFieldStr2 =  GUI.TextField(new Rect(56,76,274,58),textFieldStr2);

        DoLabel(new Rect(154,148,71,19),"Password");

        textFieldStr3 = GUI.TextField(new Rect(56,166,274,58),textFieldStr3);

        rememberme = DoToggle(new Vector2(106,246),rememberme,"Remember me?");    

        DoButton(new Rect(70,287,245,87),"LOGIN");

        GUI.DragWindow(new Rect(0,0,10000,10000));
    }

    /// <summary>
    /// Moves each window's fade toward its Show target, then steps the loading animation's frame
    /// and percentage.
    /// </summary>
    public virtual void Update () {        
        for(int I = 0; I < Windows.Length; I++) 
        {        
            // A window is left untouched until Time.time reaches its TimeToWait, so window 3, with
            // 1 second, stays invisible for the first second.
            if (Time.time < Windows[I].TimeToWait) continue;
            float Alpha;
            if( Windows[I].Show == true) {
                // Fade-in example: with Speed 2 and 0.02 s frames each step adds 0.04, so from 0
                // it reaches 1 in about 0.5 s; a step that overshoots 1 is clamped on the next
                // frame by the else branch.
                if( Windows[I].Alpha < 1.0f) {
                    Alpha = Windows[I].Alpha + Time.deltaTime * Windows[I].Speed;
                    Windows[I].Alpha = Alpha;        
                    Windows[I].UIAlpha = Alpha;
                     } else {
                    Windows[I].Alpha = 1.0f;        
                    Windows[I].UIAlpha = 1.0f;
                }
            } else {
                if( Windows[I].Alpha > 0) {
                    // Fade-out drops UIAlpha a further 2 × deltaTime × Speed below Alpha so the
                    // contents fade ahead of the frame: with Alpha 0.5, Speed 2 and 0.02 s, Alpha
                    // becomes 0.46 and UIAlpha 0.38. A value driven below 0 is reset to 0 on the
                    // next frame.
                    Alpha = Windows[I].Alpha - Time.deltaTime * Windows[I].Speed;
                    Windows[I].Alpha = Alpha;        
                    Windows[I].UIAlpha = Alpha - Time.deltaTime * Windows[I].Speed * 2;                    
                     } else {
                    Windows[I].Alpha = 0;
                    Windows[I].UIAlpha = 0;        
                }
            }                              
        }

        if (LoadingAnimation1Start && LoadingAnimation1 != null)
        {
            // Frame index from elapsed time, wrapped to the frame count: at 2.0 s and 30 FPS, 60 %
            // 23 gives frame 14.
            int index = (int)(Time.time * LoadingAnimation1FPS);              
            index = index % (LoadingAnimation1TileX * LoadingAnimation1TileY);                     
            LoadingAnimation1TexSize = new Vector2(1.0f / LoadingAnimation1TileX, 1.0f / LoadingAnimation1TileY);
            int ColIndex  = (index % LoadingAnimation1TileX);
            int RowIndex = (index / LoadingAnimation1TileX);
            // Texture coordinates count up from the bottom, so row 0 is the top strip at 1 - size;
            // for frame 14 the offset is (14/23 ≈ 0.609, 0).
            LoadingAnimation1TexOffset = new Vector2(ColIndex * LoadingAnimation1TexSize.x, 1.0f - LoadingAnimation1TexSize.y - RowIndex * LoadingAnimation1TexSize.y);   
            float MaxLength = (LoadingAnimation1TileX * LoadingAnimation1TileY);               
            // The percentage is frame index over frame count, so it runs from 0 up to 22/23, about
            // 96, and never shows 100; frame 14 gives 60.87, rounded to 61.
            float value = index / MaxLength;  
            value = value * 100;     
            // The shown percentage changes at most once every LoadingAnimation1PercentageUpdateTime
            // seconds; LoadingAnimation1NextPercentageUpdateTime is the next time it may change,
            // counted from the update. If the update time is slid to 0, the value updates every frame.
            if (Time.time >= LoadingAnimation1NextPercentageUpdateTime)
            {
                LoadingAnimation1Percentage = Mathf.Round(value);   
                LoadingAnimation1NextPercentageUpdateTime = Time.time + LoadingAnimation1PercentageUpdateTime;  
            }            
        }       
    }

    /// <summary>
    /// Draws one window's frame at its Alpha and lets GUI.Window call func for the contents,
    /// storing the returned rect so dragging persists.
    /// </summary>
    public virtual void DoWindow(int windowID,GUI.WindowFunction func) { 
        float Alpha = Windows[windowID].Alpha;
        Color Col = GUI.color; Col.a   = Alpha; GUI.color = Col;

        GUIStyle TheStyle = GUI.skin.GetStyle("window");
        // A copy keeps the overflow change below from altering the shared skin style.
        GUIStyle NewStyle = new GUIStyle(TheStyle);

        // Skull is only set by DoFrameSkull from inside the window function, so the first pass
        // draws without this change. The 28 pixels of height are added once, guarded by
        // AddedOverflow, so the window does not grow each pass; DoWindowTitle shifts its parts
        // down by the same 28.
        if( Windows[windowID].Skull ==  true) {            
            NewStyle.overflow.top = -28;
            if( Windows[windowID].AddedOverflow ==  false) 
            {
                Windows[windowID].rect.height = Windows[windowID].rect.height + 28;                
                Windows[windowID].AddedOverflow = true;
            }
        }
   
        Windows[windowID].rect = GUI.Window(windowID ,Windows[windowID].rect,func,string.Empty ,NewStyle); 
    }

    /// <summary>
    /// Draws a 370 by 136 skull centred horizontally at the top of the window, for example x = (463
    /// - 370) / 2 = 46.5, and flags the window so DoWindow and DoWindowTitle make room for it.
    /// </summary>
    public virtual void DoFrameSkull(int windowID) {
        Vector2 SkullOffset = Vector2.zero;
        float width = 370;
        float height = 136;
        SkullOffset.x = (Windows[windowID].rect.width - width) / 2;

        GUI.Label(new Rect(SkullOffset.x,
            SkullOffset.y,
            width,height),string.Empty,"windowSkull");

        Windows[windowID].Skull = true;
    }

    /// <summary>
    /// Title bar spanning the window less 30 px on each side (403 wide in a 463 window), moved down
    /// 28 once the skull overflow is added; the teeth piece appears only for skull windows, at x =
    /// (463 - 50) / 2 + 1 = 207.5.
    /// </summary>
    public virtual void DoWindowTitle(int windowID, string text) {
        float HorzOff = 30;
        float VertOff = 30;

        Vector2 WindowTitleBackgroundOffset = new Vector2(HorzOff,(Windows[windowID].AddedOverflow == true ? 67 : 39));
        float WindowTitleBackgroundWidth = (Windows[windowID].rect.width - (HorzOff + VertOff));
        float WindowTitleBackgroundHeight = 90;
        Rect WindowTitleBackground = new Rect(WindowTitleBackgroundOffset.x,
            WindowTitleBackgroundOffset.y,
            WindowTitleBackgroundWidth,WindowTitleBackgroundHeight);

        GUI.Label(WindowTitleBackground,string.Empty,"windowTitleBackground");

        if( Windows[windowID].Skull == true ) {
            Vector2 WindowTitleTeeth = new Vector2((Windows[windowID].rect.width - 50) / 2 + 1,(Windows[windowID].AddedOverflow == true ? 67 : 39));
            Rect WindowTitleTeethRect = new Rect(WindowTitleTeeth.x,WindowTitleTeeth.y,49,14);        
            GUI.Label(WindowTitleTeethRect,string.Empty,"windowTitleTeeth");
        }
        GUIStyle Style = GUI.skin.GetStyle("windowTitle");
        GUIStyle StyleShadow = GUI.skin.GetStyle("windowTitleShadow");

        Rect TextRect = new Rect(0,(Windows[windowID].AddedOverflow == true ? 81 : 53),Windows[windowID].rect.width,25);
        
        // The text rect spans the full window width, and its shadow is drawn 1 px right and 2 px
        // down.
        DoTextWithShadow(TextRect,new GUIContent(text),Style,Style.normal.textColor,StyleShadow.normal.textColor,new Vector2(1,2));
            
    }

    /// <summary>
    /// Insets rect by the scrollview style's overflow on each side, then invokes callback between
    /// BeginScrollView and EndScrollView with the new position and contentRect, so the callback
    /// draws in content coordinates; the caller must keep the returned position.
    /// </summary>
    public virtual Vector2 DoScrollView (Rect rect, Rect contentRect, Vector2 position, Boo.Lang.ICallable callback) {         
        GUIStyle style = GUI.skin.GetStyle("scrollview");
        Rect scrollRect = new Rect(rect.x + style.overflow.left, rect.y + style.overflow.top, rect.width - style.overflow.left - style.overflow.right, rect.height - style.overflow.top - style.overflow.bottom);
        position = GUI.BeginScrollView(scrollRect, position,contentRect);     
        callback.Call(new System.Object[]{position,contentRect});
        GUI.EndScrollView ();
        return position;
    }

    public virtual void DoLabel(Rect r, string text) {
        DoLabel(r,text,true,true);
    }

    /// <summary>
    /// Optional side ornaments go in zero-size rects 70 px left of the label and 5 px past its
    /// right edge, both 6 px down; the text then gets a (1,1) shadow.
    /// </summary>
    public virtual void DoLabel(Rect r, string text, bool leftImage, bool rightImage ) {
        GUIStyle style = GUI.skin.GetStyle("label");
        GUIStyle styleTextShadow = GUI.skin.GetStyle("labelTextShadow");

        if( leftImage ==  true ) {
            GUI.Label(new Rect(r.x - 3 - 67,r.y+6,0,0 ),string.Empty,"labelLeft");                
        }

        if( rightImage ==  true ) {
            GUI.Label(new Rect(r.x+5+r.width,r.y+6,0,0 ),string.Empty,"labelRight");            
        }      
                
        DoTextWithShadow(r, new GUIContent(text),   style, style.normal.textColor,   styleTextShadow.normal.textColor,  new Vector2(1.0f, 1.0f));            
    }
    
    /// <summary>
    /// The frame group is 58 px larger than the texture in each dimension, for example 158 by 158
    /// for a 100 by 100 image; the texture sits at (29,30) and the frame label is drawn after it so
    /// it lies on top.
    /// </summary>
    public virtual void DoImage( Vector2 offset, Texture2D imageTexture) { 
        Vector2 TmpFrameDim = new Vector2(imageTexture.width + 58,imageTexture.height + 58);
        GUI.BeginGroup(new Rect(offset.x,offset.y,TmpFrameDim.x,TmpFrameDim.y));
            GUI.DrawTexture(new Rect(29,30,imageTexture.width,imageTexture.height),imageTexture);
            GUI.Label(new Rect(0,0,TmpFrameDim.x,TmpFrameDim.y),string.Empty,"imageFrame");
        GUI.EndGroup();     
    }

    /// <summary>
    /// Draws the content twice: first in the shadow colour offset by direction, then in the text
    /// colour at the original rect on top. It writes into style.normal.textColor and leaves
    /// txtColor there, so a caller passing a shared skin style with another colour must restore it
    /// afterwards, as DoButton does.
    /// </summary>
    public virtual void DoTextWithShadow(Rect rect, GUIContent content, GUIStyle style, Color txtColor, Color shadowColor, Vector2 direction)  
    {
        style.normal.textColor = shadowColor;
        rect.x += direction.x;
        rect.y += direction.y;
        GUI.Label(rect,content,style);
        style.normal.textColor = txtColor;
        rect.x -= direction.x;
        rect.y -= direction.y;
        GUI.Label(rect,content,style);      
    }

    public virtual void DoTextStyle1(Rect r, string text) {
        DoTextStyle1(r,text,TextAnchor.UpperLeft);
    }

    /// <summary>
    /// The skin style is copied before the alignment is set, so the change stays local to this
    /// call.
    /// </summary>
    public virtual void DoTextStyle1(Rect r, string text, TextAnchor alignment) {
        GUIStyle textStyle1 = GUI.skin.GetStyle("textStyle1");
        GUIStyle textStyle1Shadow = GUI.skin.GetStyle("textStyle1Shadow");
        GUIStyle textStyle1Copy = new GUIStyle(textStyle1);
        textStyle1Copy.alignment = alignment;
        DoTextWithShadow(r,new GUIContent(text),textStyle1Copy,textStyle1Copy.normal.textColor,textStyle1Shadow.normal.textColor,new Vector2(1,1));
    }

    public virtual void DoTextStyle2(Rect r, string text) {
        DoTextStyle2(r,text,TextAnchor.UpperCenter);
    }

    /// <summary>
    /// Same as DoTextStyle1 but with the textStyle2 styles; its two-argument form anchors at the
    /// upper centre instead of the upper left.
    /// </summary>
    public virtual void DoTextStyle2(Rect r, string text, TextAnchor alignment) {
        GUIStyle textStyle2 = GUI.skin.GetStyle("textStyle2");
        GUIStyle textStyle2Shadow = GUI.skin.GetStyle("textStyle2Shadow");
        GUIStyle textStyle2Copy = new GUIStyle(textStyle2);
        textStyle2Copy.alignment = alignment;
        DoTextWithShadow(r,new GUIContent(text),textStyle2Copy,textStyle2Copy.normal.textColor,textStyle2Shadow.normal.textColor,new Vector2(1,1));
    }

    public virtual void DoSeparator(Vector2 offset) {
        GUI.Label(new Rect(offset.x,offset.y,356,39),string.Empty,"separator");
    }

    /// <summary>
    /// Checkbox at offset with its label 40 px to the right inside a 322 by 29 group; returns the
    /// new state, which the caller must store.
    /// </summary>
    public virtual bool DoToggle( Vector2 offset, bool toggle, string text) {
        GUIStyle NStyle = GUI.skin.GetStyle("toggleText");
        GUIStyle NStyleShadow = GUI.skin.GetStyle("toggleTextShadow");

        GUI.BeginGroup(new Rect(offset.x,offset.y,322,29));
        toggle = GUI.Toggle(new Rect(0,0,33,29),toggle,string.Empty);
        DoTextWithShadow(new Rect(40,4,290,29),new GUIContent(text),NStyle,NStyle.normal.textColor,NStyleShadow.normal.textColor,new Vector2(1,1));
        GUI.EndGroup();

        return toggle;
    }

    /// <summary>
    /// Radio list. The selection is clamped first, so -1 becomes 0 and 5 with three items becomes
    /// 2; with no items the result is -1. Rows are FixHeight + 10 apart, and the group is one row
    /// taller than the item count.
    /// </summary>
    public virtual int ToggleList( Rect offset,int selected, string[] items) {            
            selected = (selected >= 0) ? ((selected < items.Length) ? selected : items.Length - 1) : 0;
            GUIStyle Style = GUI.skin.GetStyle("radioToggle");
            GUIStyle NStyle = GUI.skin.GetStyle("toggleText");
            GUIStyle NStyleShadow = GUI.skin.GetStyle("toggleTextShadow");
            int FixHeight,FixWidth;
            FixHeight = (int)Style.fixedHeight;
            FixWidth = (int)Style.fixedWidth;
            GUI.BeginGroup(new Rect(offset.x,offset.y,offset.width,(FixHeight * items.Length) + FixHeight));

           GUILayout.BeginVertical();
           float VertOff = 0;
           float HorzOff = 37;
           for (int I = 0; I < items.Length; I++)
           {   
               // Only the selected row's toggle shows as on. Clicking another row sets selected,
               // while clicking the selected row turns its toggle off without changing selected,
               // so a choice cannot be cleared.
               bool toggle = GUI.Toggle(new Rect(0,VertOff,FixWidth,FixHeight),selected==I, string.Empty,Style);
               DoTextWithShadow(new Rect(HorzOff,VertOff+4,offset.width - HorzOff,FixHeight),new GUIContent(items[I]),NStyle,NStyle.normal.textColor,NStyleShadow.normal.textColor,new Vector2(1,1));                             
               if(toggle) selected = I;
               VertOff += (FixHeight + 10);
           }
           GUILayout.EndVertical();

            GUI.EndGroup();
            return selected;
    }

    /// <summary>
    /// The style's hover text colour serves as the shadow colour, and DoTextContainerText does the
    /// same.
    /// </summary>
    public virtual void DoTextContainerTitle(Rect r, string text) { 
        GUIStyle Style = GUI.skin.GetStyle("textContainerTitle");             
        DoTextWithShadow(r,new GUIContent(text),Style,Style.normal.textColor,Style.hover.textColor,new Vector2(1,1));
    }

    public virtual void DoTextContainerText(Rect r, string text) { 
        GUIStyle Style = GUI.skin.GetStyle("textContainerText");             
        DoTextWithShadow(r,new GUIContent(text),Style,Style.normal.textColor,Style.hover.textColor,new Vector2(1,1));
    }

    /// <summary>
    /// Draws an empty GUI.Button inset by the style's overflow and lays the label over the whole
    /// rect; returns true on the pass in which the button is clicked.
    /// </summary>
    public virtual bool DoButton(Rect r, string content) {
        GUIStyle Style = GUI.skin.GetStyle("button");
        GUIStyle StyleText = GUI.skin.GetStyle("buttonText");
        GUIStyle StyleTextBk = new GUIStyle(StyleText);
        GUIStyle StyleTextShadow = GUI.skin.GetStyle("buttonTextShadow");        
        Rect NewRect = new Rect(0,0,r.width,r.height);
        Rect ButtonRect = new Rect(Style.overflow.left,Style.overflow.top,r.width - Style.overflow.left - Style.overflow.right,r.height - Style.overflow.top - Style.overflow.bottom);
        GUI.BeginGroup(r);        
        bool toggle = GUI.Button(ButtonRect,string.Empty);            
        // The label colour follows the pointer: active while it is inside with the left mouse
        // button held, hover while it is inside, else normal; the shadow colour is chosen the same
        // way.
        Color txtColor = (ButtonRect.Contains(Event.current.mousePosition)  && Input.GetMouseButton(0)) ? StyleText.active.textColor :
                        ((ButtonRect.Contains(Event.current.mousePosition) == true ) ? StyleText.hover.textColor   : StyleText.normal.textColor);

        Color Shadow = (ButtonRect.Contains(Event.current.mousePosition)  && Input.GetMouseButton(0)) ? StyleTextShadow.active.textColor :
                        ((ButtonRect.Contains(Event.current.mousePosition) == true ) ? StyleTextShadow.hover.textColor   : StyleTextShadow.normal.textColor);

        Vector2 Direction = new Vector2(0,1);

        DoTextWithShadow(NewRect,new GUIContent(content),StyleText,txtColor,Shadow,Direction);
        
        GUI.EndGroup();

        // DoTextWithShadow left the hover or active colour in the shared buttonText style;
        // restoring the normal colour from the copy keeps later buttons from starting with it.
        StyleText.normal.textColor = StyleTextBk.normal.textColor;

        return toggle;
    }

    /// <summary>
    /// Draws the sprite frame that Update computed into a 100 by 102 rect over a background, then
    /// the percentage with a hover-colour shadow and a caption.
    /// </summary>
    public virtual void DoAnimation1(Vector2 offset) 
    { 
        
        GUI.BeginGroup(new Rect(offset.x, offset.y, 153, 147));
        GUI.Label(new Rect(0,0,153,147),string.Empty,"animationBackground");

        Rect TmpTexCoPos =  new Rect(29,23,100,102);

        Rect TmpTexCo = new Rect(LoadingAnimation1TexOffset.x,LoadingAnimation1TexOffset.y,LoadingAnimation1TexSize.x,LoadingAnimation1TexSize.y);
        bool alphaBlend = true;
        GUI.DrawTextureWithTexCoords( TmpTexCoPos, LoadingAnimation1,TmpTexCo, alphaBlend);

        GUIStyle Percentage = GUI.skin.GetStyle("animationPercentage");
        GUIStyle Text = GUI.skin.GetStyle("animationText");
        
        GUIStyle TextShadow = GUI.skin.GetStyle("animationTextShadow");
                               
        DoTextWithShadow(new Rect(46,54,65,25),new GUIContent(LoadingAnimation1Percentage + "%"), Percentage,Percentage.normal.textColor,Percentage.hover.textColor,new Vector2(1,1));
        DoTextWithShadow(new Rect(59,80,59,15),new GUIContent("loading"), Text,Text.normal.textColor,TextShadow.normal.textColor,new Vector2(1,1));
        
        GUI.EndGroup();       
    }

    /// <summary>
    /// Places the four windows side by side, with windows 1 and 3 set 28 px lower. All are shown
    /// but fully transparent, so they fade in at Speed 2, and window 3 waits 1 s first.
    /// </summary>
    public virtual void Main () {

            Windows[0].rect = new Rect(0,0,463,697);
            Windows[0].Alpha = 0;
            Windows[0].UIAlpha = 0;
            Windows[0].Show = true;
            Windows[0].TimeToWait = 0;
            Windows[0].Speed = 2.0f;

            Windows[1].rect = new Rect(463,28,463,697);
            Windows[1].Alpha = 0;
            Windows[1].UIAlpha = 0;
            Windows[1].Show = true;
            Windows[1].TimeToWait = 0;
            Windows[1].Speed = 2.0f;

            Windows[2].rect = new Rect(926,0,463,697);
            Windows[2].Alpha = 0;
            Windows[2].UIAlpha = 0;
            Windows[2].Show = true;
            Windows[2].TimeToWait = 0;
            Windows[2].Speed = 2.0f;

            Windows[3].rect = new Rect(1389,28,385,447);
            Windows[3].Alpha = 0;
            Windows[3].UIAlpha = 0;
            Windows[3].Show = true;
            Windows[3].TimeToWait = 1.0f;
            Windows[3].Speed = 2.0f;
    }
}
