/*
 * A ScriptableObject asset, made from the Create menu, holding a list of waves; each wave is a
 * list of entries giving enemySort, numberEnemy and timeAppearEnemy.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Map", menuName = "CreatDataMap/ParameterMap", order = 1)]
public class CrateDataMap : ScriptableObject
{
    public List<LisParaInWave> parameterMap = new List<LisParaInWave> ();
}

[System.Serializable]
public class ParameterSortEnemy
{
    public int enemySort;
    public int numberEnemy;
    public float timeAppearEnemy;
}
[System.Serializable]
public class LisParaInWave
{
    public List<ParameterSortEnemy> lisEnemySortInWave = new List<ParameterSortEnemy>();
}
