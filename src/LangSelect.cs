/*
 * Pairs a system language with its text asset.
 */
using UnityEngine;

[System.Serializable]
public class LangSelect {
    public SystemLanguage lang;
    public TextAsset file;
}
