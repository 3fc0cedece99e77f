/*
 * Marks a product as one that can be bought repeatedly or only once.
 */
using UnityEngine;

public enum ProductType
{
	Consumable,
	NonConsumable
}
