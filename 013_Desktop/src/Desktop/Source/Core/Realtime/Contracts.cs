/*
 * Exposes the API language and an event announcing setting changes.
 */
using System;
using MelmeFen.Realtime.ApiClasses;

namespace MelmeFen.Realtime;

public interface IUserSettings
{
	ApiLanguageEnum Language { get; }

	event EventHandler Changed;
}
