/*
 * Attribute that attaches a file name to the field it marks.
 */
using UnityEngine;

public class BindFile : PropertyAttribute
{
    public readonly string FileName;

    public BindFile(string fileName)
    {
        FileName = fileName;
    }
}
