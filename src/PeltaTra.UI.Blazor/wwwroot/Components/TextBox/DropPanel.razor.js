// Reports a click that was pressed and released outside the panel while the panel is on the page.
// The report waits for the click's own handlers, which may already have removed the panel.
export function connect(dotNetRef, element) {
    let pressedOutside = false;
    listen(element, 'mousedown', e => pressedOutside = !element.contains(e.target));
    listen(element, 'click', e => {
        if (pressedOutside && !element.contains(e.target))
            setTimeout(() => element.isConnected && dotNetRef.invokeMethodAsync('HandleClickOutside', {}));
    });
}

// Listens on the document until the panel has left the page.
function listen(element, type, handler) {
    document.addEventListener(type, function listener(e) {
        if (element.isConnected) handler(e);
        else document.removeEventListener(type, listener, true);
    }, true);
}
