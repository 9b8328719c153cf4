/*
 * Holds two values for an enemy object, enemyId and damage, with no behaviour of its own.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public int enemyId;
	public float damage;
}
