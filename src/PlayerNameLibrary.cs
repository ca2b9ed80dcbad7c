/*
 * Keeps one static list of ten names that any caller can read or change.
 */
using System.Collections.Generic;

public static class PlayerNameLibrary
{
    public static List<string> names = new List<string>
    {
        "Bubbles", "Skipper", "Nimbus", "Puffin", "Zephyr",
        "Pebble", "Gusto", "Marlow", "Tansy", "Kiwi"
    };
}
