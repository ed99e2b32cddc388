/*
 * Contract for firing at a given angle from a position.
 */
using UnityEngine;

interface IShoot
{
  void Shoot(float angle, Vector3 pos);
}
