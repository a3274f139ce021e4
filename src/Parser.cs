/*
 * Plays a scripted scene from a text asset, line by line. Start records every line ending in a
 * slash as a label, then runs the label named startLabelName as a coroutine. Each command line,
 * split on spaces, is print, bg or music. After each command the coroutine waits until changeOn is
 * true; print clears it and click sets it, so text advances one click at a time. At a return line
 * it fires onReturn, switches to game music, shows BackCanvas and destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Parser : MonoBehaviour
{
    public TextAsset asset;
    public Text textBar, oldTextBar;
    public Image background, oldBackground;
    public UnityEvent onReturn;
    public Canvas BackCanvas;
    Dictionary<string, int> labels = new Dictionary<string, int>();
    string[] lines;
    public string startLabelName;
    public bool changeOn = true;
    bool safeMode;
    public Dictionary<string, bool> boolVars = new Dictionary<string, bool>();
    public Sprite[] sprites;
    // Use this for initialization
    void Start()
    {
        lines = asset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string eventString = lines[i].Trim();
            if (eventString.Length>0&&eventString[eventString.Length-1] == '/')
            {
                // The label name is the line without its slash, and commands start on the line
                // after it. A repeated label name makes Add throw.
                labels.Add(eventString.Substring(0, eventString.Length - 1),i);
            }
        }
        StartCoroutine(startLabel(startLabelName.Trim()));
    }
    public void click()
    {
        if(!safeMode)
        {
        changeOn = true;
        }
    }
    bool isTrue(string[] args,int start)
    {
        // The word is tried first as a literal true or false, then as a key in boolVars; anything
        // else is logged and counts as false.
        if(bool.TryParse(args[1+ start].Trim(),out bool result))
        {
            return result;
        }
        else if(boolVars.ContainsKey(args[1 + start].Trim()))
        {
            return boolVars[args[1 + start].Trim()];
        }
        print(args[1 + start]);
        return false;
    }
    IEnumerator startLabel(string name)
    {
        // An unknown label name throws here. The loop ends only at a line whose first word is
        // return.
        int id = labels[name]+1;
        string currentLine = lines[id];
        string[] args = currentLine.Split(' ');
        while (args[0].Trim()!="return")
        {
            if (args[0] == "print")
            {
                // Words from index 2 are appended to args[1] with spaces until a lone #. For
                // example, "print Hello big world" shows "Hello big world".
                for (int i = 2; i < args.Length; i++)
                {
                    if (args[i].Trim() == "#")
                    {
                        break;
                    }
                    else
                    if (args[i].StartsWith("[eval="))
                    {
                        // An [eval=name] word is cut down to name and replaced by that bool's
                        // value, written as True or False.
                        args[i] = args[i].Remove(0, 6);
                        args[i] = args[i].Split(']')[0];

                        args[1] += " " + isTrue(args,i-1);
                    }
                    else
                    args[1] += " " + args[i];

                }
                changeOn = false;
                // Literal backslash-n sequences become line breaks.
                textBar.text = string.Format(args[1].Replace("\\n","\n"));
            }
            else
            if (args[0] == "bg")
            {
                // The current text and background are copied to the old widgets before the new
                // sprite is set.
                oldTextBar.text = textBar.text;
                oldBackground.sprite = background.sprite;
                background.sprite = sprites[int.Parse(args[1].Trim())];
                background.GetComponent<EnabledScript>().EnableImage();
            }
            else
            if(args[0]=="music")
            {

                    AudioList.inst.playMusic(AudioList.inst.sceneMusic[int.Parse(args[1])]);

            }
            id++;
            currentLine = lines[id];
            args = currentLine.Split(' ');
            // The next line is read before the wait, so the wait holds back the next command
            // rather than the current one.
            yield return new WaitUntil(()=> {return changeOn; });

        }
        onReturn.Invoke();
        AudioList.inst.playGameMusic();
        BackCanvas.gameObject.SetActive(true);

        Destroy(gameObject);
        print("final");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
