// Stand-in for the bought Invector third-person character controller: only the members the game's
// scripts use. The player does not walk by itself here; the host moves it.
using UnityEngine;

namespace Invector
{
    public class vThirdPersonMotor : MonoBehaviour
    {
        /// <summary>The controller's own clock: 0 freezes the player, 1 runs it.</summary>
        public float timeScale = 1f;
        public float currentHealth = 100f;
        public bool crouch;
        public bool receiveLeftStickInput = true;
        public bool LockMovement;
    }
}

namespace Invector.CharacterController
{
    public class vTopDownController : vThirdPersonMotor
    {
        /// <summary>The action running now (such as "Firing"), or empty.</summary>
        public string currentAction = "";

        public void PauseGame(int value) => timeScale = value;

        public void CustomDamage(int damage) => currentHealth -= damage;

        void Begin(string action) => currentAction = action;

        void End(string action)
        {
            if (currentAction == action) currentAction = "";
        }

        public void SetFiringStart() => Begin("Firing");
        public void SetFiringStop() => End("Firing");
        public void SetInterrogationStart() => Begin("Interrogation");
        public void SetInterrogationEnd() => End("Interrogation");
        public void SetKnockoutStart() => Begin("Knockout");
        public void SetKnockoutEnd() => End("Knockout");
        public void SetCounterKnockoutStart() => Begin("CounterKnockout");
        public void SetCounterKnockoutEnd() => End("CounterKnockout");
        public void SetCounterKnockout2Start() => Begin("CounterKnockout2");
        public void SetCounterKnockout2End() => End("CounterKnockout2");
    }
}
