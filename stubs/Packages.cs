// A stand-in for Unity's UI, event system and navigation, and for the Post Processing, Cinemachine and Standard Assets packages; not their code.
namespace UnityEngine.Rendering
{
    // GameData_Saver only names this namespace.
    internal static class Namespace
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public override string ToString() => $"Text \"{text}\"";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public override string ToString() => $"Image {sprite?.name}";
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Holds any number here; Unity's slider clamps its value between its min and max.
        /// </summary>
        public float value;
        public override string ToString() => $"Slider {value}";
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
        public override string ToString() => $"Toggle {(isOn ? "on" : "off")}";
    }

    public class Button : Behaviour
    {
        public void Select() => EventSystems.EventSystem.current.SetSelectedGameObject(gameObject);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public EventSystem() { current = this; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        public override string ToString() => $"EventSystem selected={currentSelectedGameObject?.name}";
    }
}

namespace UnityEngine.AI
{
    // Goes in a straight line toward its destination at its speed.
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed = 3.5f;
        public bool isStopped;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        public float remainingDistance => (destination - transform.position).magnitude;

        /// <summary>
        /// Always reports success here; Unity returns false when the destination cannot be
        /// requested.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }

        internal void Move()
        {
            Vector3 left = destination - transform.position;
            if (isStopped || left.magnitude == 0) return;
            transform.position += left.normalized * System.Math.Min(left.magnitude, speed * Time.deltaTime);
        }

        public override string ToString() => $"NavMeshAgent destination={destination} speed={speed}{(isStopped ? " stopped" : "")}";
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingModel
    {
        public bool enabled;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public PostProcessingModel ambientOcclusion = new PostProcessingModel();
        public PostProcessingModel motionBlur = new PostProcessingModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;

        public override string ToString() => $"PostProcessingBehaviour ambientOcclusion={profile.ambientOcclusion.enabled} motionBlur={profile.motionBlur.enabled}";
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public int Priority;
    }
}

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : UnityEngine.MonoBehaviour
    {
    }

    public class ProtectCameraFromWallClip : UnityEngine.MonoBehaviour
    {
    }
}
