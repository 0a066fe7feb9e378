/*
 * Timeline contract that applies animation between lastTime and time to a skeleton and collects
 * fired events.
 */
using System.Collections.Generic;

namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
	}
}
