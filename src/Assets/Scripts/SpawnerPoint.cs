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
    var enemy = base.Activate(enemyType);
    // Pass a missing enemy straight through before its transform is touched.
    if (!enemy)return null;
    // The only change from the base: the enemy appears at this spawner's own position.
    enemy.transform.position = this._transform.position;
    return enemy;
  }
}
