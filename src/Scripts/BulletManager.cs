/*
 * ObjectManager with nothing added; bullets find it through the BulletManager tag.
 */
using UnityEngine;

public class BulletManager : ObjectManager {
}
