using UnityEngine;

public class SpawnerPoint : Spawner{
  //位置を決めて敵を出したいときはこっち使って

  // Update is called once per frame
  void Update () {
  }

  /// <summary>
  /// 位置指定してるとこだけ変わったよ
  /// </summary>
  /// <returns>Object</returns>
  /// <param name="enemyType">Enemy type.</param>
  protected override GameObject Activate(EnemyType enemyType)
  {
    var ene = base.Activate(enemyType);
    if (!ene)return null;
    ene.transform.position = this._transform.position;
    return ene;
  }
}
