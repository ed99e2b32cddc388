using UnityEngine;

/// <summary>
/// 値入れるの結構ガバガバだからInitializeの前の処理に注意
/// ※bulletの種類によって初期化の中身が違う タイプ安全性を失わない方法が知りたい
/// </summary>
public interface IBullet {
  /// <summary>
  /// Takes no arguments, so each bullet type needs its values assigned before this call.
  /// </summary>
  void Initialize();
}
