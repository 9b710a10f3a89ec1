/*
 * Declares a three-way gender choice whose zero default is UNKNOW.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public enum Genders { UNKNOW, MALE, FEMALE }
