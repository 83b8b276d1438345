/*
 * Declares contracts for analytics events given as a name plus a dictionary, ad callbacks through
 * loading, playing and finishing, pan, rotate and zoom input deltas, and named ad states.
 */
using System.Collections.Generic;

public interface AnalyticsData {
	Dictionary <string, object> GenerateEventDict();
	string GetName();
	void Reset();
}

public interface IAdAPITarget {
	void AdLoaded();
	void PlayingAd();
	void FetchingAd();
	void AdErrorOnLoad();
	void AdInterrupted();
	void AdCompleted();
	void Reset();
}

public interface IInputTarget {

	void Pan ( float deltaPan );
	void Rotate ( float deltaRotate );
	void Zoom ( float deltaZoom );

}

public enum AdAPIState {
	IDLE,
	CONTENT_AVAILABLE,
	CONTENT_UNAVAILABLE,
	CONTENT_FETCHING,
	CONTENT_ERROR,
	CONTENT_LOADED,
	CONTENT_PLAYING,
	CONTENT_INTERRUTED,
	CONTENT_COMPLETE,
}
