/*
 * Pairs an integer id with an arbitrary data object, both set by the constructor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CalsaLio;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LTEvent
{
    public int id;
    public System.Object data;

    public LTEvent(int id, System.Object data)
    {
        this.id = id;
        this.data = data;
    }
}
