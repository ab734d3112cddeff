/*
 * Editor context-menu action that turns the current GameObject into an AI humanoid. It adds and
 * configures a CharacterController and a NavMeshAgent, then attaches the character movement,
 * stats, attack, input, weapon, death, move-style, mob and impact-effect components. Each call
 * uses AddComponent without checking for components that are already there.
 */
using Core.Character;
using Core.Character.AI;
using Core.Character.FirstPersonHands;
using Core.Environments;
using Core.Weapons;
using UnityEngine;
using UnityEngine.AI;

public class PirateGenerator : MonoBehaviour
{
	[ContextMenu("Generate")]
	public void Generate()
	{
		CharacterController characterController = gameObject.AddComponent<CharacterController>();
		// The controller is disabled while its shape is set and re-enabled afterwards; center 1.08
		// with height 2 puts the capsule bottom at 1.08 - 1 = 0.08, the same as skinWidth.
		characterController.enabled = false;
		characterController.slopeLimit = 45f;
		characterController.stepOffset = 0.3f;
		characterController.skinWidth = 0.08f;
		characterController.minMoveDistance = 0.001f;
		characterController.center = new Vector3(0f, 1.08f, 0f);
		characterController.radius = 0.6f;
		characterController.height = 2f;
		characterController.enabled = true;
		NavMeshAgent navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
		// The agent follows the same disable, configure, enable order; it moves at 2 units per
		// second and stops within 0.05 of its destination.
		navMeshAgent.enabled = false;
		navMeshAgent.baseOffset = -0.125f;
		navMeshAgent.speed = 2f;
		navMeshAgent.angularSpeed = 25f;
		navMeshAgent.acceleration = 8f;
		navMeshAgent.stoppingDistance = 0.05f;
		navMeshAgent.autoBraking = true;
		navMeshAgent.radius = 0.5f;
		navMeshAgent.height = 2f;
		navMeshAgent.avoidancePriority = 50;
		navMeshAgent.enabled = true;
		gameObject.AddComponent<CharacterMover>();
		gameObject.AddComponent<CharacterStats>();
		gameObject.AddComponent<CharacterAttacker>();
		gameObject.AddComponent<HumanoidInput>();
		gameObject.AddComponent<WeaponChanger>();
		gameObject.AddComponent<DieController>();
		gameObject.AddComponent<EnemyWeapon>();
		gameObject.AddComponent<MoveStyleManager>();
		gameObject.AddComponent<IslandMob>();
		gameObject.AddComponent<Effects.ImpactEffect>();
	}
}
