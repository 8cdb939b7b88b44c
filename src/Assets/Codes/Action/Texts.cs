/*
 * Writes dialogue into a UI Text like a typewriter, one letter at a time inside a window of at
 * most four lines, then lets the player scroll and choose among options. The DisplayText overloads
 * snapshot the previous state, copy in the new lines and call DisplayIt, which resets all counters
 * and shows the frame. Update drives the states: typeing adds letters; wait reveals one more line
 * per input; on the last line, wait moves a ">" pointer over the trailing optionsNum lines and
 * reports the pick to singelEvent. UpDisplayText rebuilds the whole string after every change, and
 * GlitchText corrupts characters while glitchPower is positive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Texts : MonoBehaviour {

    //frame
    public List<SpriteRenderer> frame;

    Text editor;

    //text
    public List<string> texts;
    string currentText;

    //next text
    int typeingCounter;
    /// <summary>
    /// Index into texts of the line being typed; typeingCounter counts letters within it, and lines
    /// above it are drawn in full.
    /// </summary>
    int currentLineCounter;

    //letters visibility
    float nextLetterTimer;
    public float nextLetterDuration;

    //end line visibility
    float endLineTimer;
    public float endLineDuration;

    //end line
    char endLine;

    /// <summary>
    /// Either "&gt;" or two spaces; blinking swaps between them, and the two-space form keeps the
    /// option line the same width.
    /// </summary>
    string pointer;

    //pointer pos
    int pointerPos;

    /// <summary>
    /// The last optionsNum lines of texts are selectable options; 0 means plain text that closes on
    /// input or after timerClosingDur.
    /// </summary>
    public int optionsNum;

    /// <summary>
    /// startLine is the first visible line of texts, and maxLineNum is the window height, never
    /// above 4.
    /// </summary>
    int startLine;
    int maxLineNum;

    //visibility state
    public enum State { invisible, wait, typeing };

    public float glitchPower;

    GameObject orange;

    public bool noTyping;

    public State state;

    public SingelEvent singelEvent;

    public List<string> specialSymbols;

    /// <summary>
    /// Added to every letter delay, so a larger value types more slowly.
    /// </summary>
    float speed;

    int backUpPointerPose;

    List<string> backUpTexts;


    List<string> backUpSpecialSymbols;

    int backUpOptionsNum;

    int backUpTypingCounter;
    int backUpCurrentLine;

    public SingelEvent backUpSigelEvent;

    int backUpStartLine;

    int backUpMaxLine;

    /// <summary>
    /// Total characters across texts; when skipping, one tick advances by this many letters so the
    /// whole text appears at once.
    /// </summary>
    int lettersCount;

    public ControlsSettings control;

    /// <summary>
    /// Record whether the gamepad axis was already pushed on the previous frame, so a held stick
    /// moves the pointer only once.
    /// </summary>
    bool blockArrowUp;
    bool blockArrowDown;
    // gaide
    public Tutorial tut;

    /// <summary>
    /// Auto-close time, set when the box enters wait; only plain text with no options uses it.
    /// </summary>
    float timer;
    public float timerClosingDur;

    public GameObject newSkillsFrame;

    // Use this for initialization
    void Start()
    {
        orange = GameObject.Find("orange");

        backUpTexts = new List<string>();
        backUpSpecialSymbols = new List<string>();

        editor = GetComponent<Text>();
        state = State.invisible;

        typeingCounter = 0;
        currentText = string.Empty;

        endLine = '_';
        pointer = ">";

        // Starts on the first option line: 5 lines with 2 options gives 3.
        pointerPos = texts.Count - optionsNum;
        startLine = 0;

        if (texts.Count > 4)
        {
            maxLineNum = 4;
        }
        else
        {
            maxLineNum = texts.Count;
        }
        UpDisplayText();
        FrameVisible(false);

        nextLetterTimer = Time.time + nextLetterDuration;
    }

    //backup
    public void BackUp() {
    }

    void ClearBackUp() {
        backUpTexts.Clear();
        backUpSpecialSymbols.Clear();
    }

    /// <summary>
    /// Copies the lists element by element, because the callers Clear texts and specialSymbols
    /// right after this call.
    /// </summary>
    public void CreateBackUp() {
        backUpTexts.Clear();
        for (int i = 0; i < texts.Count; i++)
        {
            backUpTexts.Add(texts[i]);
        }

        backUpSpecialSymbols.Clear();
        for (int i = 0; i < specialSymbols.Count; i++)
        {
            backUpSpecialSymbols.Add(specialSymbols[i]);
        }

        backUpPointerPose = pointerPos;
        backUpOptionsNum = optionsNum;

        backUpTypingCounter = typeingCounter;
        backUpCurrentLine = currentLineCounter;
        backUpSigelEvent = singelEvent;

        backUpStartLine = startLine;
        backUpMaxLine = maxLineNum;
    }

    public void DisplayText(string newText, int optionsNum, List<string> specialSymbols, float speed) {
        CreateBackUp();

        this.specialSymbols.Clear();

        for (int i = 0; i < specialSymbols.Count; i++)
        {
            this.specialSymbols.Add(specialSymbols[i]);
        }

        texts.Clear();
        texts.Add(newText);
        this.speed = speed;

        // The caller's list is used here only for its Count; the replacement reads the copy held
        // in this.specialSymbols.
        DisplayIt(optionsNum, specialSymbols);
    }

    public void DisplayText(List<string> newTexts, int optionsNum, List<string> specialSymbols, float speed) {

        CreateBackUp();
        this.specialSymbols.Clear();

        for (int i = 0; i < specialSymbols.Count; i++)
        {
            this.specialSymbols.Add(specialSymbols[i]);
        }

        texts.Clear();
        for (int i = 0; i < newTexts.Count; i++)
        {
            texts.Add(newTexts[i]);
        }
        this.speed = speed;

        DisplayIt(optionsNum, specialSymbols);
    }
     
    // speed set = 0
    public void DisplayText(string newText, int optionsNum, List<string> specialSymbols) {

        CreateBackUp();
        this.specialSymbols.Clear();

        for (int i = 0; i < specialSymbols.Count; i++)
        {
            this.specialSymbols.Add(specialSymbols[i]);
        }

        texts.Clear();
        texts.Add(newText);
        speed = 0;

        DisplayIt(optionsNum, specialSymbols);
    }

    // speed set = 0
    public void DisplayText(List<string> newTexts, int optionsNum) {

        // Forwards to the three-argument overload with no special symbols, which also sets speed
        // to 0.
        List<string> emptySymbols = new List<string>();

        DisplayText(newTexts, optionsNum, emptySymbols);
    }

    public void DisplayText(List<string> newTexts, int optionsNum, List<string> specialSymbols) {

        CreateBackUp();

        this.specialSymbols.Clear();

        for (int i = 0; i < specialSymbols.Count; i++)
        {
            this.specialSymbols.Add(specialSymbols[i]);
        }

        texts.Clear();
        speed = 0;

        for (int i = 0; i < newTexts.Count; i++)
        {
            texts.Add(newTexts[i]);
        }

    

        DisplayIt(optionsNum, specialSymbols);
    }

    /// <summary>
    /// Special symbols are replaced first, so lettersCount below counts the final characters. Every
    /// counter returns to the start of the text, and the window resets to the top.
    /// </summary>
    void DisplayIt(int optionsNum, List<string> specialSymbols) {
        
        if (specialSymbols.Count > 0)
        {
            RepleceSpecialSymbol();
        }
        this.optionsNum = optionsNum ;
        state = State.typeing;

        typeingCounter = 0;

        pointerPos = texts.Count - optionsNum;
        startLine = 0;

        currentLineCounter = 0;


        if (texts.Count > 4)
        {
            maxLineNum = 4;
        }
        else
        {
            maxLineNum = texts.Count;
        }

        UpDisplayText();
        FrameVisible(true);

        // glitchPower is refreshed from the Senity component on "orange" each time a text is
        // shown, and UpDisplayText lowers it by 10 per redraw: 50 is spent after five redraws.
        glitchPower = orange.GetComponent<Senity>().glitchPower; 

        noTyping = false;

        lettersCount = 0;
        for (int i = 0; i < texts.Count; i++)
        {
            for (int a = 0; a < texts[i].Length; a++) { 
                lettersCount++;
            }
        }


    }

    /// <summary>
    /// Each '&amp;' plus the next character becomes specialSymbols at that digit: "Hi &amp;0" with
    /// specialSymbols[0] = "Bob" gives "Hi Bob". Only one character is read after '&amp;', so
    /// indices 0 to 9 are reachable.
    /// </summary>
    public void RepleceSpecialSymbol() {


        for (int i = 0; i < texts.Count; i++)
        {
            string someString = string.Empty;
            for (int a = 0; a < texts[i].Length; a++) {
                if (texts[i][a] == '&')
                {
                    a++;
                    someString += specialSymbols[int.Parse(string.Empty + texts[i][a])];
                }
                else {
                    someString += texts[i][a];
                }
            }
            texts[i] = someString;
        }
    }

    void UpDisplayText()
    {
        editor.text = string.Empty;

        for (int i = startLine; i < startLine + maxLineNum; i++)
        {
            // The pointer is drawn only while waiting on the last line, in front of the selected
            // option.
            if (state == State.wait && pointerPos == i && currentLineCounter == texts.Count - 1)
            {
                editor.text += pointer;
            }

            if (currentLineCounter > i)
            {
                editor.text += texts[i];
            }
            else if (currentLineCounter == i)
            {
                for (int a = 0; a < texts[i].Length; a++)
                {
                    if (typeingCounter >= a)
                    {
                        editor.text += texts[i][a];
                    }
                    else
                    {
                        break;
                    }
                }
                editor.text += endLine;
            }

            editor.text += "\n"; //\n
        }

        glitchPower -= 10;
        // Adds blank lines so the box always keeps four lines of height.
        if (texts.Count < 4) {
            for (int i = 0; i < 4-texts.Count; i++)
            {
                editor.text += "\n";
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (state != State.invisible)
        {
            GlitchText();
            // On each tick, a visible cursor is hidden. A hidden cursor comes back unless the box
            // is choosing an option on its last line; in that case the cursor stays blank and the
            // pointer blinks instead.
            if (endLineTimer < Time.time)
            {
                if (endLine == '_')
                {
                    endLine = ' ';
                }
                else if (optionsNum == 0 || state == State.typeing || (currentLineCounter != texts.Count - 1))
                {
                    endLine = '_';
                }
                else if (pointer == ">")
                {
                    pointer = "  ";
                }
                else
                {
                    pointer = ">";
                }
                UpDisplayText();
                endLineTimer = Time.time + endLineDuration;
            }

            if (state == State.typeing)
            {
                if (nextLetterTimer < Time.time)
                {
                    // The typing sound plays once per tick, not once per letter.
                    GetComponent<AudioSourcer>().Play(17);

                    // Holding accept or double-clicking switches to skipping for the rest of this
                    // text.
                    if (Input.GetKey(control.textAccept) || (control.DoubleClick()))
                    {
                        noTyping = true;
                    }

                    for (int i = 0; i < (noTyping? lettersCount: 1); i++) {

                        typeingCounter++;
                        UpDisplayText();

                        if (Input.GetKeyDown(control.textDown) || Input.GetKeyDown(control.textUp) || Input.mouseScrollDelta.y != 0 || control.DoubleClick() || Input.GetKeyDown(control.textAccept) || Input.GetKeyDown(KeyCode.Return) || Input.GetAxis(control.textMoveC) > 0.1f ||
                           Input.GetAxis(control.textMoveC) < -0.1f || Input.GetButton(control.textAcceptC))
                        {
                            // Input during typing makes the delay shorter. With nextLetterDuration
                            // 0.1, timeScale 1 and speed 0, the normal delay is 0.1 + 0 - 0.075 =
                            // 0.025 s. With input it is 0.1 - 0.08 - 0.075 = -0.055 s, so the next
                            // tick comes on the next frame.
                            nextLetterTimer = Time.time + nextLetterDuration * Time.timeScale
                                - (nextLetterDuration * 4 / 5 - speed) - 0.075f;
                        }
                        else
                        {
                            nextLetterTimer = Time.time + nextLetterDuration * Time.timeScale
                                - (0 - speed) - 0.075f;
                        }

                        //end of line setter
                        if (typeingCounter >= texts[currentLineCounter].Length)
                        {
                            // When a line is finished and the next line would fall below the
                            // window, typing stops and the box waits; otherwise typing moves to
                            // the start of the next line. The first pass therefore fills up to
                            // maxLineNum lines.
                            if (currentLineCounter + 1 == startLine + maxLineNum)
                            {
                                state = State.wait;
                                timer = Time.time + timerClosingDur;
                            }
                            else
                            {
                                typeingCounter = 0;
                                currentLineCounter++;
                            }
                        }
                    }
                }
            }
            else if (currentLineCounter < texts.Count - 1)
            {
                // Any navigation or accept input reveals one more line: the window scrolls down by
                // one and typing resumes on that line.
                if (Input.GetKeyDown(control.textDown) || Input.GetKeyDown(control.textUp) || Input.mouseScrollDelta.y != 0 || control.DoubleClick() || Input.GetKeyDown(control.textAccept) || Input.GetKeyDown(KeyCode.Return) || Input.GetAxis(control.textMoveC) > 0.1f ||
                           Input.GetAxis(control.textMoveC) < -0.1f || Input.GetButtonDown(control.textAcceptC))
                {
                    state = State.typeing;
                    typeingCounter = 0;
                    currentLineCounter++;
                    startLine++;
                }
            }
            else
            {
                if (Input.GetKeyDown(control.textUp) || Input.mouseScrollDelta.y > 0 || (Input.GetAxis(control.textMoveC) > 0.1f && !blockArrowUp))
                {
                    // The pointer cannot go above the first option line.
                    if (optionsNum > 0 && pointerPos > (texts.Count - optionsNum))
                    {
                        pointerPos--;

                        GetComponent<AudioSourcer>().Play(20);
                    }

                    // Scrolls the window up when the pointer moves just above its top row.
                    if (startLine > 0 && pointerPos == (startLine - 1))
                    {
                        startLine--;
                        GetComponent<AudioSourcer>().Play(20);
                    }
                }
                else if (Input.GetKeyDown(control.textDown) || (optionsNum == 0 && (Input.GetKeyDown(control.textAccept) || control.DoubleClick())) || (Input.mouseScrollDelta.y < 0 || (Input.GetAxis(control.textMoveC) < -0.1f && !blockArrowDown)))
                {
                    if (optionsNum > 0 && pointerPos < texts.Count - 1)
                    {
                        pointerPos++;
                        GetComponent<AudioSourcer>().Play(20);
                    }

                    // Scrolls down when the pointer reaches the bottom row (startLine + 3) and
                    // more lines remain below. For plain text, the same input closes the box
                    // instead.
                    if (startLine < texts.Count - 4 && pointerPos == (startLine + 3))
                    {
                        startLine++;
                        GetComponent<AudioSourcer>().Play(20);
                    }
                    else {
                        if (optionsNum == 0) {
                            CloseFrame();
                        }
                    }
                }
                else if (optionsNum > 0 && (Input.GetKeyDown(control.textAccept) || control.DoubleClick() || Input.GetKeyDown(KeyCode.Return) || Input.GetAxis(control.textAcceptC) > 0.1f))
                {
                    GetComponent<AudioSourcer>().Play(10);
                    // ChooseOption receives a zero-based option index: 6 lines, 2 options and
                    // pointerPos 5 give 1.
                    singelEvent.ChooseOption(pointerPos - (texts.Count - optionsNum)); 
                }

                // These flags are read on the next frame by the axis checks above, which makes
                // stick input act on its first frame only.
                if (Input.GetAxis(control.textMoveC) > 0.1f)
                {
                    blockArrowUp = true;
                }
                else {
                    blockArrowUp = false;
                }

                if (Input.GetAxis(control.textMoveC) < -0.1f)
                {
                    blockArrowDown = true;
                }
                else
                {
                    blockArrowDown = false;
                }

                if (optionsNum == 0 && timer < Time.time) {
                    CloseFrame();
                }

            }
        }
    }

    void CloseFrame() {

        // Closing is put off while newSkillsFrame is active; the auto-close check in Update
        // retries each frame until that frame is gone.
        if (!newSkillsFrame.active)
        {
            editor.text = string.Empty;

            FrameVisible(false);
            state = State.invisible;
        }
    }

    /// <summary>
    /// Unlike CloseFrame, this always hides the box, and it also clears the journal on the Action
    /// component of "orange".
    /// </summary>
    public void EventEnd() {
        ClearBackUp();
        orange.GetComponent<Action>().jurnal.Clear();
        editor.text = string.Empty;
        FrameVisible(false);
        state = State.invisible;
    }

    public void GlitchText()
    {

        // Each non-newline character glitches with a chance of 1 in (980 - glitchPower):
        // glitchPower 480 gives 1 in 500. Replace changes every occurrence of that character to
        // one shifted by -2 to +1 code points.
        if (glitchPower > 0) {

            for (int i = 0; i < editor.text.Length; i++)
            {
                    if ((Random.Range(0, 980 - glitchPower) < 1) && editor.text[i] != '\n')
                {
                    editor.text = editor.text.Replace(editor.text[i], (char)(editor.text[i] + Random.Range(-2, 2)));
                }
            }
        }
    }

    /// <summary>
    /// Hiding plays sound 21 and showing ends the tutorial. frame[0] has its GameObject toggled,
    /// and every renderer in frame is enabled or disabled.
    /// </summary>
    void FrameVisible(bool visibility)
    {
        if (!visibility)
        {
            GetComponent<AudioSourcer>().Play(21);
        }
        else {
            tut.EndTut();
        }
        frame[0].gameObject.SetActive(visibility);

        for (int i = 0; i < frame.Count; i++)
        {
            frame[i].enabled = visibility;
        }
    }
}
