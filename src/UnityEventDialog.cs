/*
 * Declares a concrete UnityEvent that takes a bool, so the event can be serialized and wired in
 * the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityEventDialog : UnityEvent<bool> {}
