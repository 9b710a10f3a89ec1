/*
 * Passes presses and releases on this UI element to the MissionBase in Miss, handing over this
 * instance so the mission can tell which item was pressed.
 */
using DG.Tweening;
using GALROLIA;
using System;
using Tayx.Graphy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;


/// <summary>
/// 按压Item点击
/// </summary>
public class MPointClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    /// <summary>
    /// Must be assigned, since a press or release calls straight into it.
    /// </summary>
    public MissionBase Miss;

    public int Index;

    public void OnPointerDown(PointerEventData eventData)
    {
        Miss.KeyDown(this);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Miss.KeyUp(this);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }
}
