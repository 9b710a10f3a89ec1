/*
 * Names broadcast notifications and pairs a registered target with its handler.
 */
using System;

namespace Norvario.SDK
{
    public enum NotificationName{
		RefreshGlod,
		RefreshLanguage
	}

    public struct NotCenterStruct
    {
        public object regTaget;
        public Action<object> action;
    }
}
