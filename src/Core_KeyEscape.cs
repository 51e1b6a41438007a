/*
 * A Core subclass that adds no members of its own.
 */
using UnityEngine;

public class Core_KeyEscape : Core {
}
