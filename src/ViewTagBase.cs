/*
 * Adds nothing to ViewBase; subclasses still supply its three abstract members.
 */
using UnityEngine;

public abstract class ViewTagBase : ViewBase {

}
