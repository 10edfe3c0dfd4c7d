/*
 * Health states with explicit values from zero, so Ready is the default.
 */
using UnityEngine;

public enum HealthStatus {
	Ready=0,NotRequried=1,NotAvailable=2
}
