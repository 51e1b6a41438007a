/*
 * Shares a current message string and an integer through static fields.
 */
using UnityEngine;

public static class ForKeyEscape
{
    public static string CurrentMessege;
    public static int toCore;
}
