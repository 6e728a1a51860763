// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled (OnEnable/OnDisable).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (!ReferenceEquals(_gameObject, null))
					World.RefreshComponent(this);
			}
		}

		internal override bool IsOn()
		{
			return _enabled && base.IsOn();
		}
	}
}
