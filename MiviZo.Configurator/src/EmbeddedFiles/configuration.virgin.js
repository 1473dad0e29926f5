// Written by the configurator from its embedded template: each [..._ReplacementKey] is replaced
// with the value from CommandXSettings.json.
window.backendUrl = '[window_backendUrl_ReplacementKey]';
window.frontendUrl = '[window_frontendUrl_ReplacementKey]';
window.dateFormat = '[window_dateFormat_ReplacementKey]';
window.authorizationHeader = '[window_authorizationHeader_ReplacementKey]';
