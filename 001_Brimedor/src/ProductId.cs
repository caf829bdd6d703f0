/*
 * Serializable store product identifiers, one per platform. Value reads only the google entry,
 * while setting it writes the same string to all five, so IsNullOrEmpty checks just google.
 * ToString lists every entry on its own CRLF-terminated line.
 */
using System;
using UnityEngine;

[Serializable]
public class ProductId
{
    [SerializeField] private string editor;
    [SerializeField] private string ios;
    [SerializeField] private string google;
    [SerializeField] private string windowsStore;
    [SerializeField] private string windowsPhone;

    public string Value
    {
        get
        {
            return google;
        }

        set
        {
            editor = value;
            ios = value;
            google = value;
            windowsStore = value;
            windowsPhone = value;
        }
    }

    public override string ToString()
    {
        return "Editor: " + editor + "\r\nIOS: " + ios + "\r\nWP8: " + windowsPhone + "\r\nWin8: " + windowsStore + "\r\nGoogle: " + google + "\r\n";
    }

    public bool IsNullOrEmpty
    {
        get { return string.IsNullOrEmpty(Value); }
    }
}
