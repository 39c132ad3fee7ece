/*
 * Display names ParameterFireCracker matches to pick a fire-delay table.
 */
using UnityEngine;

public class NameFireCracker
{
    public string nameFireNormal = "MINIGUN";
    public string nameFireRocket = "ROCKET";
    public string nameFireSlow = "SLOW";
}
