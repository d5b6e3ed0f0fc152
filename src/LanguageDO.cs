/*
 * Serializable set of text strings: an introduction list plus single labels.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LanguageDO
{
    public List<string> introduction;
    public string tutorial;
    public string gameover;
    public string play;
    public string pause;
}
