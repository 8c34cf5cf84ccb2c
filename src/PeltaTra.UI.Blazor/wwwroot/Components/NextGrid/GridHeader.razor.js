// A right-click on the header reports the pointer's position in the viewport instead of the browser's menu.
export function setupGridHeader(element, dotNetHelper) {
    element.addEventListener('contextmenu', e => {
        e.preventDefault();
        dotNetHelper.invokeMethodAsync('OnRightClick', Math.round(e.clientX), Math.round(e.clientY));
    });
}
