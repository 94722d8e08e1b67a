// Counts a click on a link: requests the link's forward url, then lets the click go on.
// The forward url names the site's public host; the site that served the page answers the same path and query,
// so the request goes to that site.
function smc_TrackClick(url) {
	var link = document.createElement('a');
	link.href = url;
	var forward = link.pathname + link.search;

	if (navigator.sendBeacon)
		navigator.sendBeacon(forward);
	else
		new Image().src = forward;

	return true;
}
