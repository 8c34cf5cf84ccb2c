import { drag } from '../Drag.js';

// Moves the dialog with the pointer while its title bar is dragged, when the bar has the Moving class.
export function connect(dialog, titleBar) {
    let left = 0, top = 0;
    titleBar.addEventListener('mousedown', down => {
        if (down.button !== 0 || !titleBar.classList.contains('Moving')) return;
        const startX = down.clientX - left, startY = down.clientY - top;
        drag(down, e => {
            left = e.clientX - startX;
            top = e.clientY - startY;
            dialog.style.transform = `translate(${left}px, ${top}px)`;
        });
    });
}
