// A right-click on the element opens the menu at the pointer, in place of the browser's menu.
export function listenRightClick(element, dotNetHelper) {
    element.addEventListener('contextmenu', e => {
        e.preventDefault();
        dotNetHelper.invokeMethodAsync('OnRightClick', Math.round(e.clientX), Math.round(e.clientY));
    });
}
